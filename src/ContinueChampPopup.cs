/*
 * On each enable, fills the resume-championship popup from saved championship state: the skin
 * name, the championship title, the next fight number and the versus avatar.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ContinueChampPopup : MonoBehaviour
{
    public Image Avatar;
    public Text CharName, ChampName, FightCount;

    private void OnEnable()
    {
        CharName.text = LocalizationManager.GetTermTranslation("Characters/char"+Saver.championSkinNum);
        // Saved counters are zero-based, so +1 gives the term suffix and the shown fight;
        // championSetNum 0 reads champ_name1.
        ChampName.text = LocalizationManager.GetTermTranslation("MenuTexts/champ_name"+(Saver.championSetNum + 1));
        FightCount.text = LocalizationManager.GetTermTranslation("MenuTexts/champ_battle_number") + (Saver.championCountKill+1);
        Avatar.sprite = AssetBundles_Manager.instance.avatarsVS.LoadAsset<Sprite>("Assets/InBundles/avatarVersus/avs_" + Saver.championSkinNum+".png");
    }
}
