/*
 * Fills one championship fight row with a localized fight label and number, the skin's name, and a
 * small avatar sprite that is loaded from an asset bundle by skin number.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ChampionPointGenerator : MonoBehaviour
{
    [SerializeField]
    private Text fightNumber, skinName;

    [SerializeField]
    private Image skinImage;

    public GameObject fightLabel, redX;

    public void createItem(int fightNumber, string skinName, int skinLoadNum)
    {
        // The number goes straight after the translated term, and no separator is added here.
        this.fightNumber.text = LocalizationManager.GetTermTranslation("MenuTexts/champ_battle_number") + fightNumber.ToString();
        this.skinName.text = skinName;
        skinImage.sprite = AssetBundles_Manager.instance.avatarSmall.LoadAsset<Sprite>("Assets/InBundles/avatars/avatar"+skinLoadNum+".png");
    }
}
