/*
 * Builds the end-of-battle reward screen each time the object is enabled. It adds up a coin reward
 * from the day's first win and the stats in BattleStats.instance, and shows one row for each bonus
 * earned. A coroutine then animates the rows in one at a time. Only after that coroutine ends are
 * the Next and X2 buttons made interactable and the reward passed to MoneyController for its
 * animation. ShowNextPanel is the button handler that closes this screen, and it adds reward to
 * Saver.money when gotDouble is true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BattleResults : MonoBehaviour
{
    public GameObject NextPanel;
    public GameObject Victory;
    public GameObject FirstVictory;
    public GameObject Fatality;
    public GameObject FirstHit;
    public GameObject HeadHit;
    public GameObject Combo;
    public Text ComboText;
    public Text ComboScore;
    public Text TotalReward;
    public Button NextButton;
    public Button X2Button;
    public Animation RewardText;
    public GameObject X2ButtonGO;
    /// <summary>
    /// Recomputed from zero in OnEnable. TotalReward shows it multiplied by Saver.SpecX2Mult, but
    /// this field keeps the unmultiplied sum, and that sum is what MoneyController receives and
    /// ShowNextPanel adds.
    /// </summary>
    public int reward;

    /// <summary>
    /// Seconds waited after releasing each row's appear animation before the next row is released.
    /// </summary>
    public float NextColumnDelay;
    

    void OnEnable()
    {
        reward = 0;
        // Both buttons stay locked until PlayAnimation finishes.
        NextButton.interactable = false;
        X2Button.interactable = false;

        NextPanel.SetActive(false);
        if (!Saver.isAdsEnabled)
        {
            X2ButtonGO.SetActive(false);
        }

        // The whole date is compared, as a count of days.
        if (System.DateTime.Today.Subtract(System.DateTime.MinValue).Days != Saver.LastDayWin)
        {
            // Storing today's day count sends every later win on the same day to the 100-coin
            // branch; only the first win of a new day pays 150.
            Saver.LastDayWin = System.DateTime.Today.Subtract(System.DateTime.MinValue).Days;
            Victory.SetActive (false);
			FirstVictory.SetActive (true);
            reward += 150;
        }
        else
        {
            Victory.SetActive(true);
            FirstVictory.SetActive(false);
            reward += 100;
        }

        Fatality.SetActive(BattleStats.instance.hasFatality);
        if (BattleStats.instance.hasFatality) reward += 50;

        FirstHit.SetActive(BattleStats.instance.hasFirstHit);
        if (BattleStats.instance.hasFirstHit) reward += 30;

        HeadHit.SetActive(BattleStats.instance.hasHeadHit);
        if (BattleStats.instance.hasHeadHit) reward += 15;

        // Example: hasCombo 3 shows "x3" and adds 15. hasCombo 1 shows the bare term and adds 5,
        // the same 5 per hit.
        if (BattleStats.instance.hasCombo > 0)
        {
            Combo.SetActive(true);
            if (BattleStats.instance.hasCombo > 1)
            {
                ComboText.text =
                    I2.Loc.LocalizationManager.GetTermTranslation("InBattle/2_hits") +
                    " x" + BattleStats.instance.hasCombo.ToString();
                ComboScore.text = "+" + (BattleStats.instance.hasCombo * 5).ToString();

                reward += BattleStats.instance.hasCombo * 5;
            }
            else
            {
                ComboText.text = I2.Loc.LocalizationManager.GetTermTranslation("InBattle/2_hits");
                ComboScore.text = "+5";

                reward += 5;
            }
        }
        else Combo.SetActive(false);

        // Example: a first daily win with a fatality and a head hit gives 150 + 50 + 15 = 215,
        // shown as 430 when SpecX2Mult is 2.
        TotalReward.text = (reward * Saver.SpecX2Mult).ToString();

        StartCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        List<Animation> anims = new List<Animation>();

        // Only active rows are collected, in field order, so hidden bonuses take no animation slot
        // and add no delay.
        if (Victory.activeSelf) anims.Add(Victory.GetComponent<Animation>());
        if (FirstVictory.activeSelf) anims.Add(FirstVictory.GetComponent<Animation>());
        if (Fatality.activeSelf) anims.Add(Fatality.GetComponent<Animation>());
        if (FirstHit.activeSelf) anims.Add(FirstHit.GetComponent<Animation>());
        if (HeadHit.activeSelf) anims.Add(HeadHit.GetComponent<Animation>());
        if (Combo.activeSelf) anims.Add(Combo.GetComponent<Animation>());

        foreach (Animation A in anims)
        {
            // Each clip starts frozen at time 0, so every row holds its first frame during the
            // half-second pause. The rows are then released one per NextColumnDelay.
            A["BattleResultsAppear"].time = 0;
            A["BattleResultsAppear"].speed = 0;
            A.Play();
        }

        yield return new WaitForSeconds(0.5f);

        foreach (Animation anim in anims)
        {
            anim["BattleResultsAppear"].speed = 1;
            yield return new WaitForSeconds(NextColumnDelay);
        }

        RewardText.Play();
        MoneyController.instance.currentWinCount = reward;
        MoneyController.instance.winMoneyAnim();

        NextButton.interactable = true;
        X2Button.interactable = true;
    }

    public void ShowNextPanel(bool gotDouble)
    {
        // The X2 path adds reward once to Saver.money and shows reward * 2 in the congratulation
        // text.
        if (gotDouble)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Получил_Х2_золота_за_бой");
            Saver.money += reward;
            AudioPlayer.Instance.PlayApplause();

            MainMenu_manager.instance.MoneyCongrats.text = (reward * 2).ToString();
            MainMenu_manager.instance.MoneyCongratsGO.SetActive(true);
        }
        NextPanel.SetActive(true);
        // Turning this object off means OnEnable recomputes everything the next time it is shown.
        gameObject.SetActive(false);
    }
}
