using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "new achievement" mark in the menu, shown while PlayerPrefs holds "NewAchievement".
/// </summary>
public class NewAchievemenNote : MonoBehaviour
{
    void OnEnable()
    {
        UpdateImage();
    }

    public void UpdateImage()
    {
        GetComponent<Image>().enabled = PlayerPrefs.HasKey("NewAchievement");
    }
}
