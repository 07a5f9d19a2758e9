/*
 * Sets this Text once, at start, to the localized character name for the left or right boxer's
 * skin. For example, skin 3 uses the term Characters/char3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThisBoxerName : MonoBehaviour
{
    public bool IsLeft;

    // Use this for initialization
    void Start()
    {
        // The right side in training is the dummy.
        if (BattleController.instance.isTraining && !IsLeft)
        {
            GetComponent<Text>().text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/dummy");
        }
        else
        {
            GetComponent<Text>().text = IsLeft ? I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + BattleController.instance.LeftBoxerSkin.ToString())
                : I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + BattleController.instance.RightBoxerSkin.ToString());
        }
    }
}
