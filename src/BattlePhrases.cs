/*
 * Pops a short localized phrase above a boxer for a head hit, body hit or miss, except in
 * training: a randomly tinted copy of PhraseGO is placed at that boxer's PhrasePosition inside the
 * battle UI and destroyed after one second.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class BattlePhrases : MonoBehaviour {
    public int HeadHitCount, BodyHitCount, MissedCount;
    public GameObject PhraseGO;
    public static BattlePhrases instance;

	void Start () {
        instance = this;
	}
	
	public void ShowPhrase (HitType type, bool IsLeft) {
        if(BattleController.instance.isTraining)
        {
            return;
        }
        Vector3 position = IsLeft ? BattleController.instance.LeftBoxer.PhrasePosition.position : BattleController.instance.RightBoxer.PhrasePosition.position;
        GameObject phrase = Instantiate(PhraseGO, position, Quaternion.identity, UIBattle.instance.transform.GetChild(0).GetChild(0));
        // A random hue with saturation 0.3 to 0.5 and full brightness gives a light tint.
        Color c = Color.HSVToRGB(Random.Range(0f, 1f), Random.Range(0.3f, 0.5f), 1f);
        phrase.GetComponent<Image>().color = c;
        Destroy(phrase, 1f);
        switch(type)
        {
            case HitType.Head:
                // Terms are numbered from 1, and the int upper bound of Range is exclusive, so a
                // HeadHitCount of 3 picks PopUps/head1, head2 or head3.
                phrase.GetComponentInChildren<Text>().text = LocalizationManager.GetTermTranslation("PopUps/head" + Random.Range(1, HeadHitCount+1));
                break;
            case HitType.Body:
                phrase.GetComponentInChildren<Text>().text = LocalizationManager.GetTermTranslation("PopUps/body" + Random.Range(1, BodyHitCount + 1));
                break;
            case HitType.Miss:
                phrase.GetComponentInChildren<Text>().text = LocalizationManager.GetTermTranslation("PopUps/miss" + Random.Range(1, MissedCount + 1));
                break;
            default:
                break;
        }
    }
}
