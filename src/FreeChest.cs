/*
 * Runs a free chest on a cooldown: claiming it saves the claim time in PlayerPrefs under
 * "LastFreeChestClaim", spins one of two roulettes and starts a countdown of openEvery hours.
 * Awake and Start both rebuild the ready flag from that saved time, and Start also fills
 * unlockTime, difference and the UI. FixedUpdate then recounts the remaining time from the wall
 * clock about once a second and flips back to ready at zero. CanTake and the two delete methods
 * read or clear the saved time directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Firebase.Analytics;
using System;
using System.Globalization;

public class FreeChest : MonoBehaviour
{
    public RouletteController rc;
    public RouletteController rcHero;
    public MainMenu_manager mm;
    public Text RewardTimer;
    public GameObject RewardReady;
    /// <summary>
    /// Time.time at or after which FixedUpdate next refreshes the countdown; it starts at 0, so the
    /// first tick refreshes at once.
    /// </summary>
    float startRewardTimer;
    private float RewardTimerUpdate = 1.0f;
    public int openEvery; //minimum hours diff to take reward

    /// <summary>
    /// Time left until unlockTime, used for the label; only meaningful while ready is false.
    /// </summary>
    System.TimeSpan difference;
    System.DateTime unlockTime;
    bool ready = false;

    /// <summary>
    /// Shows either the countdown label or the ready marker, never both.
    /// </summary>
    public void ChestReady(bool status)
    {
        RewardTimer.gameObject.SetActive(!status);
        RewardReady.SetActive(status);
    }

    /// <summary>
    /// The ad placement is only checked for readiness here and no ad is shown; passing false skips
    /// even that check. Nothing happens while the chest is on cooldown.
    /// </summary>
    public void OpenChest(bool requireAds = true)
    {
        if (ready)
        {
            if (Advertisement.IsReady("rewardedVideo") || !requireAds)
            {
                System.DateTime t = (System.DateTime.Now);
                // Stored in the invariant format and read back in it, so a change of device
                // locale between saves doesn't change the date.
                string s = System.Convert.ToString(t, CultureInfo.InvariantCulture); //Сохранения времени взятия XD
                PlayerPrefs.SetString("LastFreeChestClaim", s);

                FirebaseAnalytics.LogEvent("Получил_бесплатный_сундук");
                // The first claim ever goes through the hero roulette and sets the flag, so every
                // later claim uses rc.
                if (!Saver.isTookRouletteHero)
                {
                    rcHero.RouletteStart();
                    Saver.isTookRouletteHero = true;
                }
                else
                {
                    rc.RouletteStart();
                }
                mm.EnableTitleScreen();

                // Example: a claim at 10:00 with openEvery 4 gives unlockTime 14:00 and difference
                // 4:00:00, which FixedUpdate then counts down.
                System.DateTime dt = minTakeTime(t, openEvery);
                unlockTime = dt;
                difference = dt.Subtract(t);

                ready = false;
                ChestReady(ready);
            }
        }
    }

    System.DateTime minTakeTime(System.DateTime oldDate, int minDiff)
    {
        return oldDate.AddHours(minDiff);
    }

    /// <summary>
    /// Sets only the ready flag, so IsReady answers correctly for scripts that query it before
    /// Start runs.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("LastFreeChestClaim"))
        {
            string s = PlayerPrefs.GetString("LastFreeChestClaim");
            // Convert.ToDateTime throws FormatException if the stored text does not parse in the
            // invariant culture.
            System.DateTime lastClaim = System.Convert.ToDateTime(s, CultureInfo.InvariantCulture);

            System.DateTime lastMinLimit = minTakeTime(lastClaim, openEvery);

            System.DateTime currTime = System.DateTime.Now;
            // Strict comparison: at the exact limit the chest is still locked here, while
            // FixedUpdate treats a zero remainder as ready.
            if (lastMinLimit < currTime)
            {
                ready = true;
            }
            else
            {
                ready = false;
            }
        }
        else
        {
            ready = true;
        }
    }

    void Start()
    {
        if (PlayerPrefs.HasKey("LastFreeChestClaim"))
        {
            string s = PlayerPrefs.GetString("LastFreeChestClaim");
            System.DateTime lastClaim = System.Convert.ToDateTime(s, CultureInfo.InvariantCulture);

            System.DateTime lastMinLimit = minTakeTime(lastClaim, openEvery);

            System.DateTime currTime = (System.DateTime.Now);
            if (lastMinLimit < currTime)
            {
                ready = true;
                ChestReady(ready);
            }
            else
            {
                ready = false;
                unlockTime = lastMinLimit;
                difference = lastMinLimit.Subtract(currTime);

                ChestReady(ready);
            }
        }
        else
        {
            ready = true;
            ChestReady(ready);
        }
    }

    /// <summary>
    /// Days are folded into hours and each part is padded to two digits: 1 day 2 h 5 min 9 s gives
    /// "26:05:09".
    /// </summary>
    string TimeLeft(System.TimeSpan t)
    {
        string RewardTimeText = string.Empty;
        RewardTimeText += ((difference.Hours + 24 * difference.Days).ToString("D2") + ":" + difference.Minutes.ToString("D2") + ":" + difference.Seconds.ToString("D2"));
        return RewardTimeText;
    }

    void FixedUpdate()
    {
        // Ticks about once a second of game time; the countdown is read off the clock, so time
        // spent paused or in the background counts too.
        if (startRewardTimer <= Time.time)
        {
            if (!ready)
            {
                RewardTimer.text = TimeLeft(difference);
                difference = unlockTime.Subtract(System.DateTime.Now);

                if (difference <= System.TimeSpan.Zero)
                {
                    ready = true;
                    ChestReady(ready);
                }
                // Rescheduled only while locked; once ready, ticks do nothing until OpenChest
                // locks it again.
                startRewardTimer = Time.time + RewardTimerUpdate;
            }
        }
    }

    public bool IsReady()
    {
        if (ready)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the saved claim time on every call, independent of ready, and uses a fixed 9-hour
    /// window rather than openEvery; true also when nothing is saved.
    /// </summary>
    public bool CanTake()
    {
        if (PlayerPrefs.HasKey("LastFreeChestClaim"))
        {
            string s = PlayerPrefs.GetString("LastFreeChestClaim");
            System.DateTime lastClaim = System.Convert.ToDateTime(s, CultureInfo.InvariantCulture);

            System.DateTime currTime = (System.DateTime.Now);
            Debug.Log("LastDay: " + lastClaim);
            Debug.Log("CurrDay: " + currTime);
            System.DateTime lastMinLimit = minTakeTime(lastClaim, 9);
            System.TimeSpan tdifference = (lastMinLimit.Subtract(currTime));
            Debug.Log("Timer - " + tdifference.ToString());
            if (lastMinLimit < currTime)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Deleting the key before calling Start makes Start take the no-claim branch, so the chest and
    /// its UI end up ready.
    /// </summary>
    public void DeleteInfo()
    {
        ready = true;
        RewardTimer.gameObject.SetActive(!ready);
        RewardReady.SetActive(ready);
        PlayerPrefs.DeleteKey("LastFreeChestClaim");
        Start();
    }

    /// <summary>
    /// Only removes the saved time; ready and the UI keep their current state until Awake or Start
    /// runs again.
    /// </summary>
    public void DeleteAllDaily()
    {
        PlayerPrefs.DeleteKey("LastFreeChestClaim");
    }
}
