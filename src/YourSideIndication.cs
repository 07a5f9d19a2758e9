/*
 * Hides this marker at once in AI, hot-seat or tutorial battles, and otherwise after 2.5 seconds.
 */
using UnityEngine;

public class YourSideIndication : MonoBehaviour {
    public BoxerController thisBoxer;

    void Start()
    {
        if (thisBoxer.IsAI || BattleController.instance.IsHotSeat || BattleController.instance.IsTutorial)
        {
            Deactivate();
        }
        else
        Invoke("Deactivate", 2.5f);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
