/*
 * Fills and shows a championship reward popup: one cup and coin set picked by index, an optional
 * hero reward with its localized name and avatar, and the money amount followed by a localized
 * coins suffix.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CongratsChamp : MonoBehaviour
{
    public GameObject[] cups;
    public GameObject[] coins;
    public GameObject hero;
    public Image heroSkin;
    public Text heroText;
    public Text moneyText;

    public void ShowCongrats(int index,int money, int heroId = 0)
    {
        // The loop runs to cups.Length, so coins needs at least as many entries.
        for (int i = 0; i < cups.Length; i++)
        {
            // Only this index's cup and coins show; those of a previous call are hidden.
            cups[i].SetActive(i == index);
            coins[i].SetActive(i == index);
        }
        // A heroId of 0, the default, means there is no hero reward, so that block is hidden.
        if (heroId == 0) hero.SetActive(false);
        else
        {
            hero.SetActive(true);
            heroText.text = LocalizationManager.GetTermTranslation("Characters/char" + heroId);
            heroSkin.sprite = AssetBundles_Manager.instance.avatarSelect.LoadAsset<Sprite>("Assets/InBundles/avatarSelect/avatar" + heroId + ".png");
        }
        moneyText.text = money.ToString()+ LocalizationManager.GetTermTranslation("MenuTexts/coins");
        gameObject.SetActive(true);
    }
}
