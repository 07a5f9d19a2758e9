/*
 * Shows this window with the localized text for a term, using a smaller font for one specific
 * term.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class InformationWindow : MonoBehaviour
{
    public Localize info;
    public Text infoText;

    public void ShowInfo(string term)
    {
        info.SetTerm(term, null);
        infoText.fontSize = term.Equals("MenuTexts/infoProfiChest") ? 42 : 55;
        gameObject.SetActive(true);
    }
}
