/*
 * Fills the Text component on this object with the English or Russian string once at Start,
 * following the "Language" preference that the main menu's language switch saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangText : MonoBehaviour
{
    public string eng_text;
    public string rus_text;

    private void Start()
    {
        SetText();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Without a saved key English is shown. A stored value other than RUS or ENG leaves the
    /// current text unchanged.
    /// </summary>
    public void SetText()
    {
        if (PlayerPrefs.HasKey("Language"))
        {
            if (PlayerPrefs.GetString("Language") == "RUS")
                GetComponent<Text>().text = rus_text; //rus
            if (PlayerPrefs.GetString("Language") == "ENG")
                GetComponent<Text>().text = eng_text; //eng
        }
        else
            GetComponent<Text>().text = eng_text; //eng

    }
}
