/*
 * Tracks the player's hits during a fight and queues pop-up panels for the first hit, the first
 * head hit, combos and newly reached achievement levels, showing them one at a time with a delay
 * between them. Each achievement update adds score through Saver. When the score reaches the
 * threshold for the current level, the code reports to Google Play Games, pays that level's
 * reward, raises the level and flags it as new. One instance survives scene loads, and PlayerHits
 * and PlayerHitsHead do nothing in training.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleStats : MonoBehaviour {
    public AchievementsData AchData;

    /// <summary>
    /// Either this flag or BattleController's isTraining makes PlayerHits and PlayerHitsHead return
    /// without counting.
    /// </summary>
    public bool IsTraining = false;

    //показывать панельки
    public int playerCombo = 0;
    /// <summary>
    /// firstHit and firstHeadHit gate the one-time panels. firstHit is also cleared when the player
    /// is hit, so the first-hit panel appears only if the player lands a blow before taking one.
    /// </summary>
    public bool firstHit = true;
    public bool firstHeadHit = true;
    public List<GameObject> AchievesPrefabs;
    public Transform AchievesParent;
    /// <summary>
    /// Seconds that must pass after one queued panel is shown before the next one can appear.
    /// </summary>
    public float ShowDelay;    
    private float lastShowTime;
    //для сохранения
    public int HitsCount = 0;
    public int MissCount = 0;
    public bool hasFatality = false;
    public bool hasFirstHit = false;
    public bool hasHeadHit = false;
    /// <summary>
    /// Counts the combo panels earned in the current fight, one for each pair of consecutive hits.
    /// </summary>
    public int hasCombo = 0;

    /// <summary>
    /// FIFO queue of panel numbers: 0 is the first head hit, 1 the first hit, 2 a combo, and 6 and
    /// above an achievement whose enum value is the number minus 6.
    /// </summary>
    List<int> AchievesToShow;
    
    public static BattleStats instance;
    // Use this for initialization
    void Awake ()
    {
		// Only the first copy registers and persists; later copies destroy themselves, so the
		// queue and counters live in one object across scenes.
		if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

            AchievesToShow = new List<int>();
        }
        else
        {
            Destroy(this.gameObject);
        }
	}
    private void Start()
    {
        // Starting from the current time delays the first panel by ShowDelay after the object
        // starts.
        lastShowTime = Time.time;
    }
    // Update is called once per frame
    void Update ()
    {
        // Shows at most one panel per frame, and only once ShowDelay has passed since the last
        // one. The shown entry is removed from the front so the rest keep their order.
        if (AchievesToShow.Count > 0 && Time.time > lastShowTime + ShowDelay)
        {
            ShowPanelNow(AchievesToShow[0]);
            lastShowTime = Time.time;
            AchievesToShow.RemoveAt(0);
        }
    }

    /// <summary>
    /// Clears the per-fight flags so the first-hit and first-head-hit panels can show again.
    /// playerCombo, HitsCount and MissCount keep their values.
    /// </summary>
    public void ResetBattleStats()
    {
        firstHit = true;
        firstHeadHit = true;
        hasFatality = false;
        hasFirstHit = false;
        hasHeadHit = false;
        hasCombo = 0;
    }
    public void PlayerHits()
    {
        // && binds tighter than ||, so this reads as IsTraining or (a controller exists and it is
        // in training). A missing controller does not block counting.
        if (IsTraining || BattleController.instance != null && BattleController.instance.isTraining)
        {
            return;
        }

        // Crusher gains one point on every counted hit, before the first-hit and combo checks.
        UpdateAchievement(AchievementEnum.Crusher);

        HitsCount++;
        playerCombo++;
        // Only the first landed hit of a fight shows panel 1 and scores FirstBlood, and only if
        // the player has not been hit yet.
        if (firstHit)
        {
            firstHit = false;
            hasFirstHit = true;
            ShowPanel(1);

            UpdateAchievement(AchievementEnum.FirstBlood);
        }
        // Every second consecutive hit earns a combo. Hits one and two bring playerCombo to 2, so
        // panel 2 is queued and the counter drops back to 0; hit four then earns the next combo.
        if (playerCombo >= 2)
        {
            ShowPanel(2);
            playerCombo -= 2;
            hasCombo++;
        }
    }
    /// <summary>
    /// Taking a hit breaks the combo and cancels the first-hit bonus until the stats are reset.
    /// </summary>
    public void PlayerIsHit()
    {
        firstHit = false;
        playerCombo = 0;
    }
    public void PlayerHitsHead()
    {
        if (IsTraining || BattleController.instance != null && BattleController.instance.isTraining)
        {
            return;
        }
        // Only the first head hit of a fight queues panel 0.
        if (firstHeadHit)
        {
            firstHeadHit = false;
            hasHeadHit = true;
            ShowPanel(0);
        }
    }

    /// <summary>
    /// Panels are queued rather than shown at once, so several triggered in the same moment appear
    /// one after another.
    /// </summary>
    public void ShowPanel(int number)
    {        
        AchievesToShow.Add(number);       
    }

    void ShowPanelNow(int number)
    {
        GameObject go;

        // Numbers 6 and up share prefab 6 and carry the achievement; for example, number 9 shows
        // prefab 6 for AchievementEnum value 3. Lower numbers index their own prefab.
        if (number >= 6)
        {          
            go = Instantiate(AchievesPrefabs[6], AchievesParent);
            go.GetComponent<AchievementPopUp>().thisAchievement = (AchievementEnum)(number - 6);
        }
        else
        {            
            go = Instantiate(AchievesPrefabs[number], AchievesParent);
        }

        // Each panel object is removed one second after it appears.
        Destroy(go, 1f);
    }

    /// <summary>
    /// Adds one point, then checks the current level's threshold. When the threshold is reached,
    /// the method reports to Google, pays the reward, raises the level, marks the level new in both
    /// the data asset and Saver, and queues an achievement panel.
    /// </summary>
    public void UpdateAchievement(AchievementEnum thisAch)
    {
        Saver.AddAchievementScore(thisAch, 1);
        // The level index selects both the threshold and the reward; past the last level only the
        // score grows.
        if (Saver.GetAchievementLevel(thisAch) < AchData.allAchievements[(int)thisAch].Levels.Length && Saver.GetAchievementScore(thisAch) >= AchData.allAchievements[(int)thisAch].Levels[Saver.GetAchievementLevel(thisAch)])
        {
            // This runs before IncrementAchievementLevel, so the level it reads is the one whose
            // threshold was just met, not the raised one.
            UpdateGooglePlayAchievements(thisAch);

            Saver.AddMoney(AchData.allAchievements[(int)thisAch].Rewards[Saver.GetAchievementLevel(thisAch)]);
            Saver.IncrementAchievementLevel(thisAch);

            AchData.allAchievements[(int)thisAch].hasNewLevel = true;
            // Checked after the increment so that the level just gained counts toward the
            // all-complete test.
            CheckForTerminatorAchieve();
            // A persistent flag for the new-achievement marker, set next to the per-achievement
            // flag that Saver keeps.
            PlayerPrefs.SetInt("NewAchievement", 1);
            Saver.SetNewAchieve((int)thisAch, true);
            // The menu icon is refreshed only when a main menu instance exists.
            if (MainMenu_manager.instance != null)
            {
                MainMenu_manager.instance.AchievesNewIcon.UpdateImage();
            }
            ShowPanel((int)thisAch + 6);
        }
    }
    /// <summary>
    /// Follows the same flow as the one-point version but adds value at once. At most one level is
    /// granted per call, so a value crossing two thresholds raises the level once, and the next
    /// call checks again.
    /// </summary>
    public void UpdateAchievement(AchievementEnum thisAch, int value)
    {
        Saver.AddAchievementScore(thisAch, value);
        if (Saver.GetAchievementLevel(thisAch) < AchData.allAchievements[(int)thisAch].Levels.Length && Saver.GetAchievementScore(thisAch) >= AchData.allAchievements[(int)thisAch].Levels[Saver.GetAchievementLevel(thisAch)])
        {
            UpdateGooglePlayAchievements(thisAch, value);

            Saver.AddMoney(AchData.allAchievements[(int)thisAch].Rewards[Saver.GetAchievementLevel(thisAch)]);
            Saver.IncrementAchievementLevel(thisAch);
            AchData.allAchievements[(int)thisAch].hasNewLevel = true;
            CheckForTerminatorAchieve();
            PlayerPrefs.SetInt("NewAchievement", 1);
            Saver.SetNewAchieve((int)thisAch, true);
            if (MainMenu_manager.instance != null)
            {
                MainMenu_manager.instance.AchievesNewIcon.UpdateImage();
            }
            ShowPanel((int)thisAch + 6);
        }
    }

    /// <summary>
    /// Grants Terminator once every other achievement is at its last level, meaning a level equal
    /// to its Levels length. The early return on a Terminator level above 0 also stops the
    /// UpdateAchievement call below from re-entering this check without end.
    /// </summary>
    void CheckForTerminatorAchieve()
    {
        if (Saver.GetAchievementLevel(AchievementEnum.Terminator) > 0)
        {
            return;
        }
        foreach (Achievement ach in AchData.allAchievements)
        {
            // Any other achievement still short of its last level ends the check.
            if (ach.ID != AchievementEnum.Terminator && Saver.GetAchievementLevel(ach.ID) < ach.Levels.Length)
            {
                return;
            }
        }

        UpdateAchievement(AchievementEnum.Terminator);
        UpdateGooglePlayAchievements(AchievementEnum.Terminator);

    }

    /// <summary>
    /// Does nothing unless the Social local user is signed in. Tiered achievements report 100
    /// percent to one of three Google achievements when the saved level equals a milestone.
    /// Dominator, Master and AllBacks step their incremental achievement by one on every call.
    /// </summary>
    void UpdateGooglePlayAchievements(AchievementEnum currentAchievement, int count = 1)
    {
        if (!UnityEngine.Social.localUser.authenticated)
        {
            return;
        }

        switch (currentAchievement)
        {
            // Levels 1, 5 and 8 map to the three Winner stages, and any other level reports
            // nothing.
            case AchievementEnum.Winner:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WINNER_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WINNER_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 8)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WINNER_3", 100, null);
                }
                break;
            case AchievementEnum.Gladiator:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_GLADIATOR_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_GLADIATOR_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 8)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_GLADIATOR_3", 100, null);
                }
                break;
            case AchievementEnum.FirstBlood:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_FIRSTBLOOD_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_FIRSTBLOOD_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 8)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_FIRSTBLOOD_3", 100, null);
                }
                break;
            // Championship tiers use lower milestones: 1, 3 and 6 here, 1, 2 and 4 for Champion3,
            // and 0, 1 and 2 for Champion4.
            case AchievementEnum.Champion1:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION1_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 3)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION1_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 6)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION1_3", 100, null);
                }
                break;
            case AchievementEnum.Champion2:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION2_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 3)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION2_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 6)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION2_3", 100, null);
                }
                break;
            case AchievementEnum.Champion3:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION3_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 2)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION3_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 4)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION3_3", 100, null);
                }
                break;
            case AchievementEnum.Champion4:
                if (Saver.GetAchievementLevel(currentAchievement) == 0)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION4_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION4_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 2)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION4_3", 100, null);
                }
                break;
            case AchievementEnum.Fatality:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_FATALITY_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_FATALITY_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 8)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_FATALITY_3", 100, null);
                }
                break;
            // NoMisses uses milestones 1, 4 and 6.
            case AchievementEnum.NoMisses:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_NOMISSES_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 4)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_NOMISSES_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 6)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_NOMISSES_3", 100, null);
                }
                break;
            // Incremental achievements advance by one step per call, whatever the level.
            case AchievementEnum.Dominator:
                GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_DOMINATOR", 1, null);
                break;
            case AchievementEnum.Master:
                GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_MASTER", 1, null);
                break;
            case AchievementEnum.AllBacks:
                GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ALLBACKS", 1, null);
                break;
            case AchievementEnum.Collector:
                // Collector's milestones are 3, 6 and 10, so its first two levels report nothing.
                if (Saver.GetAchievementLevel(currentAchievement) == 3)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_COLLECTOR_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 6)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_COLLECTOR_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 10)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_COLLECTOR_3", 100, null);
                }
                break;
            case AchievementEnum.Unbreakable:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_UNBREAKABLE_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_UNBREAKABLE_2", 100, null);
                }
                // Unbreakable, OpenChests and Invulnerable reach their last stage at level 11.
                if (Saver.GetAchievementLevel(currentAchievement) == 11)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_UNBREAKABLE_3", 100, null);
                }
                break;
            case AchievementEnum.OpenChests:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_OPENCHESTS_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_OPENCHESTS_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 11)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_OPENCHESTS_3", 100, null);
                }
                break;
            case AchievementEnum.Invulnerable:
                if (Saver.GetAchievementLevel(currentAchievement) == 2)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_INVULNERABLE_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_INVULNERABLE_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 11)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_INVULNERABLE_3", 100, null);
                }
                break;
            // Crusher's milestones are 2, 6 and 9, the same three that NonAchiever uses.
            case AchievementEnum.Crusher:
                if (Saver.GetAchievementLevel(currentAchievement) == 2)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CRUSHER_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 6)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CRUSHER_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 9)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CRUSHER_3", 100, null);
                }
                break;
            case AchievementEnum.NonAchiever:
                if (Saver.GetAchievementLevel(currentAchievement) == 2)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_NONACHIEVER_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 6)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_NONACHIEVER_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 9)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_NONACHIEVER_3", 100, null);
                }
                break;
            // Destroyer and Sufferer both use milestones 1, 4 and 9.
            case AchievementEnum.Destroyer:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_DESTROYER_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 4)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_DESTROYER_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 9)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_DESTROYER_3", 100, null);
                }
                break;
            case AchievementEnum.Sufferer:
                if (Saver.GetAchievementLevel(currentAchievement) == 1)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_SUFFERER_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 4)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_SUFFERER_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 9)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_SUFFERER_3", 100, null);
                }
                break;
            // TrainingDummies' stages sit at levels 2, 5 and 10.
            case AchievementEnum.TrainingDummies:
                if (Saver.GetAchievementLevel(currentAchievement) == 2)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_TRAININGDUMMIES_1", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 5)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_TRAININGDUMMIES_2", 100, null);
                }
                if (Saver.GetAchievementLevel(currentAchievement) == 10)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_TRAININGDUMMIES_3", 100, null);
                }
                break;
            // Terminator has a single stage and reports 100 percent on any call.
            case AchievementEnum.Terminator:
                GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_TERMINATOR", 100, null);
                break;
            // Achievement values without a case here are not reported to Google.
            default:
                break;
        }
    }
}
