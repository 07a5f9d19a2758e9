/*
 * Slides a health bar between startPosition at full HP and startPosition plus LocalOffset at zero
 * HP. Each frame it moves 30% of the way toward the boxer's current HP fraction.
 */
using UnityEngine;

public class HP_Slider : MonoBehaviour
{
    public Vector3 LocalOffset;
    public bool isLeft;

    Vector3 startPosition;
    float targetT, currentT;

    void Start()
    {
        startPosition = transform.localPosition;
    }

    void Update()
    {
        if (BattleController.instance != null)
        {
            targetT = (isLeft) ? BattleController.instance.L_BoxerHP / BattleController.instance.maxHP : BattleController.instance.R_BoxerHP / BattleController.instance.maxHP;
        }

        currentT = Mathf.Lerp(currentT, targetT, 0.3f);
        transform.localPosition = Vector3.Lerp(startPosition + LocalOffset, startPosition, currentT);
    }
}
