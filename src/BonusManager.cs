/*
 * Chooses which single bonus icon to show in a rotating slot, from an inspector array of
 * BonusGroup entries. Each entry pairs an icon, a blocked flag and a UnityEvent. Start and
 * UpdateBonusIcon set the blocked flags from the daily reward (sdr), the free chest (fc) and the
 * saved counter Saver.BonusToShow. They then step forward from index 0 to the first unblocked
 * entry and turn on only its icon. The search loops only stop at an unblocked entry, so at least
 * one must be unblocked when they run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using System;

public class BonusManager : MonoBehaviour
{

    [Serializable]
    public struct BonusGroup
    {
        public GameObject bonusIcon;
        public bool bonusBlocked;
        public UnityEvent bonusAction;
    }

    private bool ready;
    public SimpleDailyReward sdr;
    public FreeChest fc;

    public BonusGroup[] Bonuses;

    /// <summary>
    /// Index into Bonuses of the entry whose icon is visible; ShowBonusUI and InvokeBonus act on
    /// this entry.
    /// </summary>
    public int activeIndex;

    public static BonusManager instance;

    public Text StartPackTimer;
    private TimeSpan difference;
    private float startRewardTimer;
    private float RewardTimerUpdate = 1; 
           
    private void Start()
    {
        instance = this;
      
        activeIndex = 0;
        bool chest = fc.IsReady();
        // A ready daily reward, or a player with no games yet, takes slot 0. Otherwise a ready
        // chest takes slot 1. Only when neither applies does CheckBonuses apply the counter-based
        // rotation.
        if (sdr.IsReady() || Saver.GamesCount < 1)
        {
            SetBonusBlocked(0, false);
            Saver.BonusToShow = 1;
        }
        else
        {
            SetBonusBlocked(0, true);

            if (chest)
            {
                SetBonusBlocked(1, false);
                Saver.BonusToShow = 1;

            }
            else
            {
                SetBonusBlocked(1, true);
                CheckBonuses();
            }
        }
        SetBonusBlocked(4, false);
        // The index wraps with modulo. Example: with entries 0 and 1 blocked and 2 open,
        // activeIndex ends at 2.
        while (Bonuses[activeIndex].bonusBlocked)
        {
            activeIndex = (activeIndex + 1) % Bonuses.Length;
        }
        ShowBonusIcon();
    }

    /// <summary>
    /// Maps ranges of Saver.BonusToShow to slots: 2-4 gives slot 2 unless isStartBought, 5-7 gives
    /// slot 3 unless isSpecX2Bought, 8-10 gives slot 5 unless isLadiesBought, and 11-13 gives slot
    /// 4. The ranges are tested in that order, so when a pack is bought the counter jumps to the
    /// start of the next range and the following if handles it in the same call.
    /// </summary>
    private void CheckBonuses()
    {
        bool chest = fc.IsReady();
        if (sdr.IsReady())
        {
            SetBonusBlocked(0, false);
            Saver.BonusToShow = 1;

        }
        else if (chest)
        {
            SetBonusBlocked(1, false);
            Saver.BonusToShow = 1;

        }

        // Values above 13 wrap back to 2, which restarts the pack cycle.
        if (Saver.BonusToShow > 13)
        {
            Saver.BonusToShow = 2;
        }

        if (Saver.BonusToShow >= 2 && Saver.BonusToShow <= 4)
        {
            if (Saver.isStartBought)
            {
                SetBonusBlocked(2, true);
                Saver.BonusToShow = 5;

            }
            else
            {
                SetBonusBlocked(2, false);
                SetBonusBlocked(3, true);
                SetBonusBlocked(4, true);
                SetBonusBlocked(5, true);
            }
        }

        if (Saver.BonusToShow >= 5 && Saver.BonusToShow <= 7)
        {
            SetBonusBlocked(2, true);

            if (Saver.isSpecX2Bought)
            {
                SetBonusBlocked(3, true);
                Saver.BonusToShow = 8;
            }
            else
            {
                SetBonusBlocked(2, true);
                SetBonusBlocked(3, false);
                SetBonusBlocked(4, true);
                SetBonusBlocked(5, true);
            }
        }

        if (Saver.BonusToShow >= 8 && Saver.BonusToShow <= 10)
        {
            SetBonusBlocked(2, true);
            if (Saver.isLadiesBought)
            {
                SetBonusBlocked(5, true);
                Saver.BonusToShow = 11;

            }
            else
            {
                SetBonusBlocked(2, true);
                SetBonusBlocked(3, true);
                SetBonusBlocked(4, true);
                SetBonusBlocked(5, false);
            }
        }

        if (Saver.BonusToShow >= 11 && Saver.BonusToShow <= 13)
        {
            SetBonusBlocked(3, true);
            SetBonusBlocked(2, true);
            SetBonusBlocked(4, false);
            SetBonusBlocked(5, true);
        }
    }

    private DateTime minTakeTime(DateTime oldDate, int minDiff)
    {
        return oldDate.AddHours(minDiff);
    }
    public void ShowBonusUI()
    {
        if (Bonuses[activeIndex].bonusAction != null) Bonuses[activeIndex].bonusAction.Invoke();
        ShowBonusIcon();
    }
    public void InvokeBonus()
    {
        if (Bonuses[activeIndex].bonusAction != null) Bonuses[activeIndex].bonusAction.Invoke();

        // Only entries 2, 3 and 4 are blocked after use. The others stay as they are until Start
        // or CheckBonuses sets them again.
        if (activeIndex == 2) DisableBonus(2);
        if (activeIndex == 3) DisableBonus(3);
        if (activeIndex == 4) DisableBonus(4);


        ShowBonusIcon();
    }

    public void CloseBonusUI()
    {
    }
    public void DisableBonus(int i)
    {
        Bonuses[i].bonusBlocked = true;
    }

    public void SetBonusBlocked(int i, bool bl)
    {
        Bonuses[i].bonusBlocked = bl;
    }

    public void EnableBonus(int i)
    {
        Bonuses[i].bonusBlocked = false;
    }

    public void ShowBonusIcon()
    {
        for (int i = 0; i < Bonuses.Length; i++)
        {
            // The icon at activeIndex is turned on and every other icon is turned off.
            Bonuses[i].bonusIcon.SetActive(i == activeIndex);
        }
    }

    public void UpdateBonusIcon()
    {
        // Unlike Start, this doesn't check Saver.GamesCount or unblock entry 4. Flags that
        // CheckBonuses doesn't touch in this pass keep their earlier values.
        activeIndex = 0;
        CheckBonuses();
     while (Bonuses[activeIndex].bonusBlocked)
        {
            activeIndex = (activeIndex + 1) % Bonuses.Length;
        }
        ShowBonusIcon();
    }

    /// <summary>
    /// Formats the difference field as hours:minutes:seconds with days folded into the hours.
    /// Example: 1 day 2 h 5 min 9 s gives 26:05:09.
    /// </summary>
    string TimeLeft(TimeSpan t) {
		string s = string.Empty;
		s += (difference.Hours + 24 * difference.Days).ToString ("D2") + ":" + 
		difference.Minutes.ToString ("D2") +     ":" + 
		difference.Seconds.ToString ("D2");
		return s;
	}
}
