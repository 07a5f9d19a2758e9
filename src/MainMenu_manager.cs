/*
 * Runs the main menu scene. In Awake it reads the result that the fight scene left in
 * Saver.winFailStatus, updates game, streak, PVP and championship counters, shows the matching
 * result panel and starts the money animation, then resets those hand-off flags so the result is
 * handled once. Menu buttons choose a FightMode through the Choice methods; To_Fight slides the
 * hand images in, may show a rewarded ad, and then loads the scene for that mode.
 * ChampionGetReward relies on championCurrentRewardIndex, which Awake sets after a championship
 * win. Language switching writes the "Language" preference that LangText also reads, and refreshes
 * the localization library, the mode unlock UIs and the character name.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;
using Firebase.Analytics;
using GooglePlayGames;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainMenu_manager : MonoBehaviour
{
    public List<Text> VolumeTexts;

    /// <summary>
    /// Set in Awake, so it refers to the menu manager of the currently loaded scene.
    /// </summary>
    public static MainMenu_manager instance;

    public GameObject SettingsButton;
    public GameObject BackToTitleButton;
    public GameObject InterfaceButtons;

    [SerializeField]
    private Image LangImage;
    public Sprite ENGspr, RUSspr;
    public GameObject WinPanel, LosePanel, TrainingPanel, RewardPanel, TrainingRewardPanel;
    public Text DummiesDestroyedText;

    public GameObject AchievesPanel;
    public NewAchievemenNote AchievesNewIcon;

    public GameObject MoneyCongratsGO;
    public Text MoneyCongrats;

    public GameObject BonusPanel;

    public GameObject PopupBoxerSkin;

    /// <summary>
    /// Each entry's UpdateUI is called again whenever SetRus or SetEng changes the language.
    /// </summary>
    public List<UnlockModeForWins> UnlockableModes;

    public GameObject BattleInfoPrefab;

    public AudioSource MusicSRC;
    public AudioSource SoundSRC;

    [SerializeField]
    private GameObject championExitPanel;
    [SerializeField]
    private GameObject[] cups;//0-бронза,1-серебро,2-золото,3-платина
    [SerializeField]
    private GameObject defoldPanel, championPanel;
    /// <summary>
    /// Coins paid by ChampionGetReward, indexed by the cup number of the finished championship
    /// (same order as cups).
    /// </summary>
    [SerializeField]
    private int[] championRewardsMoney;
    /// <summary>
    /// Skin number granted per cup index; an entry of 0 means that cup gives no skin.
    /// </summary>
    [SerializeField]
    private int[] championRewardsSkins;
    private int championCurrentRewardIndex;//the current reward index after completing the cup
    [SerializeField]
    private GameObject championNextButton, championRewardButton, championSkipButton;

    [SerializeField]
    private GameObject modeVsPcPanel;//меню выбора типоа игры

    [SerializeField]
    private GameObject settingsPanel;

    public GameObject winFailePanel;

    [SerializeField]
    private GameObject noAdsPanel;

    [SerializeField]
    private GameObject mainMenuPanel;

    [SerializeField]
    private GameObject freeLootBoxPanel;

    [SerializeField]
    private RectTransform leftHand, rightHand;
    /// <summary>
    /// Used both as the slide duration of the hands and as the wait before To_Fight starts the
    /// chosen mode, so the scene changes only after the slide ends.
    /// </summary>
    [SerializeField]
    float handAnimTime = .3f;
    public GameObject BattleResultsPanel;
    public Text TrainingGoldReward;
    public GameObject TrainingX2Button;
    public GameObject WatchADSButton;
    public GameObject PayGoldButton;

    public RouletteController FreeChestRoulette;

    public GameObject PVPStatsPanel;
    public Text PVPWinsCount;
    public Text PVPLosesCount;

    public GameObject firstVictoryIcon;
    public Text firstVictoryMoney;

    public GameObject canvStarterPack;
    public GameObject canvSpec;

    public GameObject canvLootBox;

    public NewSurprize surprize;

    public CongratsChamp champCongrats;

    public GameObject logoTutor;
    public GameObject groupFreeChest;

    public GpsLogIn gpsLogIn;

    /// <summary>
    /// The selected boxer; the Start methods store id_char + 1 as the skin number, so id_char 0
    /// becomes skin 1.
    /// </summary>
    public int id_char = 1;

    public Text charname_text;

    public bool win = true; //for editor

    //----варианты боев--------------------
    public enum FightMode { PC, Training, Champion, Friend, Online }

    public FightMode currentMode;//выбранный тип боя

    /// <summary>
    /// Training reward computed in Awake and reused by GetTrainingX2.
    /// </summary>
    int goldReward;
    /// <summary>
    /// Everything that depends on the last fight happens here, before the first frame, so the
    /// result panel is already up when the menu appears.
    /// </summary>
    private void Awake()
    {
        instance = this;
        // Invoke delays and DOTween tweens use scaled time by default, so a timeScale of 0 here
        // would stall the delayed music and the fight transition.
        Time.timeScale = 1;

        SetLanguage();


        settingsPanel.SetActive(false);
        noAdsPanel.SetActive(false);
        modeVsPcPanel.SetActive(false);
        winFailePanel.SetActive(false);

        mainMenuPanel.SetActive(true);

        //setting the battle counters panel, daily missions tubs when its these are new day
        if(Saver.LastDayPlayed != DateTime.Now.Day)
        {
            // Only the day of the month is compared, so for example the 5th of one month and the
            // 5th of the next count as the same day.
            PlayerPrefs.SetInt("MessageCount", 1);
        }

        // Invoke finds the method by its name string, so renaming PlayLobbyMusic would silently
        // stop the music.
        Invoke("PlayLobbyMusic", 1f);

        switch (Saver.winFailStatus)
        {
            case WinFailStatus.Win:
                // A win while isFirstTime is set is the tutorial fight: it is not counted in
                // GamesCount and the tutorial logo replaces the free chest group.
                if (!Saver.isFirstTime)
                {
                    Saver.GamesCount++;
                    Saver.isPopUpShowed = false;

                    // Outside a championship the battle results panel is shown; a championship win
                    // shows the reward panel instead.
                    if(!Saver.isChampionship)
                    {
                        BattleResultsPanel.SetActive(true);
                        RewardPanel.SetActive(false);
                    }
                    else
                    {
                        RewardPanel.SetActive(true);
                    }
                }
                else
                {
                    FirebaseAnalytics.LogEvent("Закончил_Туториал");
                    EnableCanvasTuror();
                }


                EnableCanvasWinOrFail();

                if(AudioPlayer.Instance != null)
                {
                    AudioPlayer.Instance.PlayWinSound();
                }

                // With ads enabled the player is offered the ad button, otherwise the
                // pay-with-gold button.
                if (Saver.isAdsEnabled)
                {
                    WatchADSButton.SetActive(true);
                    PayGoldButton.SetActive(false);
                }
                else
                {
                    WatchADSButton.SetActive(false);
                    PayGoldButton.SetActive(true);
                }

                PVPStatsPanel.SetActive(Saver.IsStartedPVP);

                // IsStartedPVP is cleared after counting, so reopening the menu cannot add the
                // same PVP win twice.
                if (Saver.IsStartedPVP)
                {
                    Saver.PVPWins++;
                    Saver.IsStartedPVP = false;

                    PVPWinsCount.text = Saver.PVPWins.ToString();
                    PVPLosesCount.text = Saver.PVPLoses.ToString();

                    BattleStats.instance.UpdateAchievement(AchievementEnum.Gladiator);
                }
                else
                    if(!Saver.isFirstTime)
                        BattleStats.instance.UpdateAchievement(AchievementEnum.Winner);

                Saver.KillStreak++;

                WinPanel.SetActive(true);
                LosePanel.SetActive(false);
                TrainingPanel.SetActive(false);
                TrainingRewardPanel.SetActive(false);

                MenuBoxerSkin.instance.thisAnimator.animation.Play("win");

                //--- добавляем деньги за победу
                if (Saver.isChampionship)
                {
                    //win in championship
                    ActiveChampionPanel();
                    Saver.isChampionship = false;

                    ++Saver.championCountKill;
                    // Read from Saver before ResetChampionProgress runs below, so the reward
                    // switch and a later ChampionGetReward use the cup that was just played.
                    championCurrentRewardIndex = Saver.championSetNum;
                    // True once the number of won fights reaches the set length; the final win
                    // marks the cup, grants its achievement, resets championship progress and
                    // shows only the reward button.
                    if (Saver.championCountKill >= Saver.championSetLeght)
                    {//complete the set of battles 
                        //the last victory
                        FirebaseAnalytics.LogEvent("Выиграл_Турнир", "Номер_турнира", (int)Saver.championSetNum);
                        // White colour marks the cup as won.
                        cups[Saver.championSetNum].GetComponent<Image>().color = Color.white;

                        switch ((int)Saver.championSetNum)
                        {
                            case 0:
                                BattleStats.instance.UpdateAchievement(AchievementEnum.Champion1);
                                break;
                            case 1:
                                BattleStats.instance.UpdateAchievement(AchievementEnum.Champion2);
                                break;
                            case 2:
                                BattleStats.instance.UpdateAchievement(AchievementEnum.Champion3);
                                break;
                            case 3:
                                BattleStats.instance.UpdateAchievement(AchievementEnum.Champion4);
                                break;
                            default:
                                break;
                        }

                        Saver.ResetChampionProgress();
                        ActiveChampionGetReward();
                    }

                    // Every championship fight pays a fixed amount by cup: index 0 pays 50, 1 pays
                    // 100, 2 pays 200, 3 pays 300. Other indices keep whatever currentWinCount
                    // already holds.
                    switch (championCurrentRewardIndex)
                    {
                        //фиксированная награда в 50 монет за 1ый Рейтинговый бой и так далее
                        case 0:
                            MoneyController.instance.currentWinCount = 50; break;
                        case 1:
                            MoneyController.instance.currentWinCount = 100; break;
                        case 2:
                            MoneyController.instance.currentWinCount = 200; break;
                        case 3:
                            MoneyController.instance.currentWinCount = 300; break;
                        default:
                            break;
                    }

                    FirebaseAnalytics.LogEvent("Выиграл_бой_в_Турнире");
                    MoneyController.instance.winMoneyAnim();
                }
                else
                {
                    // Only wins outside a championship are added to WinsCount.
                    Saver.WinsCount++;

                    //win in pc fight
                    FirebaseAnalytics.LogEvent("Выиграл_бой");
                }
                break;
            case WinFailStatus.Fail:
                if (!Saver.isFirstTime)
                {
                    Saver.GamesCount++;
                    Saver.isPopUpShowed = false;
                }

                EnableCanvasWinOrFail();
                FirebaseAnalytics.LogEvent("Проиграл_бой");

                if (AudioPlayer.Instance != null)
                {
                    AudioPlayer.Instance.PlayFailSound();
                }

                if (Saver.isAdsEnabled)
                {
                    WatchADSButton.SetActive(true);
                    PayGoldButton.SetActive(false);
                }
                else
                {
                    WatchADSButton.SetActive(false);
                    PayGoldButton.SetActive(true);
                }

                PVPStatsPanel.SetActive(Saver.IsStartedPVP);

                if (Saver.IsStartedPVP)
                {
                    Saver.PVPLoses++;
                    PVPWinsCount.text = Saver.PVPWins.ToString();
                    PVPLosesCount.text = Saver.PVPLoses.ToString();
                    Saver.IsStartedPVP = false;
                }

                // A loss keeps 60% of the streak, rounded down: 7 becomes 4 (4.2), and 1 becomes
                // 0.
                Saver.KillStreak = Mathf.FloorToInt(Saver.KillStreak * 0.6f);

                WinPanel.SetActive(false);
                LosePanel.SetActive(true);
                TrainingPanel.SetActive(false);
                RewardPanel.SetActive(true);
                TrainingRewardPanel.SetActive(false);

                MenuBoxerSkin.instance.thisAnimator.animation.Play("defeat");

                //--проиграли в чемпионате, обнуляем чемпионат
                if (Saver.isChampionship)
                {
                    // Losing any championship fight drops the whole championship progress.
                    Saver.isChampionship = false;
                    Saver.ResetChampionProgress();
                }

                break;
            case WinFailStatus.Training:
                EnableCanvasWinOrFail();
                FirebaseAnalytics.LogEvent("Прошел_тренеровку");

                if (AudioPlayer.Instance != null)
                {
                    AudioPlayer.Instance.PlayWinSound();
                }

                PVPStatsPanel.SetActive(Saver.IsStartedPVP);

                WinPanel.SetActive(false);
                LosePanel.SetActive(false);
                TrainingPanel.SetActive(true);
                RewardPanel.SetActive(false);
                TrainingRewardPanel.SetActive(true);

                // The double-reward button for training is only offered when ads are enabled.
                TrainingX2Button.SetActive(Saver.isAdsEnabled);

                MenuBoxerSkin.instance.thisAnimator.animation.Play("win");

                DummiesDestroyedText.text = "x" + Saver.DummiesDestroyed;
                goldReward = 0;
                // Reward by dummies destroyed: 0→0, 1→25, 2→50, 3→100, 4→150, 5→200, and 50 more
                // for each dummy beyond five, so 8 dummies give 200 + 50·3 = 350.
                switch ((int)Saver.DummiesDestroyed)
                {
                    case 0:
                        goldReward = 0;
                        break;
                    case 1:
                        goldReward = 25;
                        break;
                    case 2:
                        goldReward = 50;
                        break;
                    case 3:
                        goldReward = 100;
                        break;
                    case 4:
                        goldReward = 150;
                        break;
                    case 5:
                        goldReward = 200;
                        break;
                    default:
                        goldReward = 200 + 50 * (Saver.DummiesDestroyed - 5);
                        break;
                }

                TrainingGoldReward.text = goldReward.ToString();

                MoneyController.instance.currentWinCount = goldReward;
                MoneyController.instance.winMoneyAnim();

                break;
            // No result means the fight was left without finishing, so an active championship is
            // reset and a started PVP fight is counted as a loss.
            case WinFailStatus.Nothing:
                if (Saver.isChampionship)
                {
                    Saver.isChampionship = false;
                    Saver.ResetChampionProgress();
                }
                if (Saver.IsStartedPVP)
                {
                    ++Saver.PVPLoses;
                    Saver.IsStartedPVP = false;
                }
                break;
            default:
                // Any other status also counts a started PVP fight as a loss but leaves
                // championship progress as it is.
                if (Saver.IsStartedPVP)
                {
                    ++Saver.PVPLoses;
                    Saver.IsStartedPVP = false;
                }
                break;
        }

        // The left side is today's day number counted from DateTime.MinValue; if it differs from
        // LastDayWin, the first-victory bonus of 150 × SpecX2Mult is advertised, for example 300
        // when the multiplier is 2.
        if((System.DateTime.Today.Subtract(System.DateTime.MinValue).Days != Saver.LastDayWin) && firstVictoryMoney != null)
        {
            firstVictoryMoney.text = (150 * Saver.SpecX2Mult).ToString();
            firstVictoryIcon.SetActive(true);
        }

        // Sign-in is attempted only on the first run and only when the player is not already
        // authenticated.
        if (Saver.isFirstTime && !PlayGamesPlatform.Instance.localUser.authenticated)
        {
            gpsLogIn.SignIn();
        }

        // These flags are cleared last so that the next time the menu loads without a new fight,
        // Awake takes the Nothing branch.
        Saver.isFirstTime = false;

        Saver.isHotSeat = false;

        Saver.winFailStatus = WinFailStatus.Nothing;

        GC.Collect();
    }

    private void Start()
    {
        LangImageUpdating();
    }

    /// <summary>
    /// Runs every frame, so the boxer's position always follows whether the result panel is open.
    /// </summary>
    public void LateUpdate()
    {
        if (winFailePanel.activeSelf)
            MenuBoxerSkin.instance.SetPosition(false);
        else
            MenuBoxerSkin.instance.SetPosition(true);
    }

    /// <summary>
    /// Pays the cup at championCurrentRewardIndex, so it must only be called after a championship
    /// win in Awake has set that index; the reward button made visible by ActiveChampionGetReward
    /// is the intended entry.
    /// </summary>
    public void ChampionGetReward()
    {
        Saver.AddMoney(championRewardsMoney[championCurrentRewardIndex]);

        if (championRewardsSkins[championCurrentRewardIndex] != 0)
            Saver.MakeAvailable(championRewardsSkins[championCurrentRewardIndex], false);

        // availableCup only ever rises: finishing cup 1 with availableCup 1 sets it to 2, while
        // finishing cup 1 with availableCup 3 leaves it at 3.
        if (championCurrentRewardIndex >= Saver.availableCup)
            Saver.availableCup = championCurrentRewardIndex + 1;

        EnableTitleScreen();
        // The congratulation shows the same money and skin values that were just granted.
        champCongrats.ShowCongrats(championCurrentRewardIndex, championRewardsMoney[championCurrentRewardIndex], championRewardsSkins[championCurrentRewardIndex]);
    }
    private void ActiveChampionPanel()
    {
        // Shows the cup of the championship set currently being played and swaps the default panel
        // for the championship panel.
        cups[Saver.championSetNum].SetActive(true);

        championPanel.SetActive(true);
        defoldPanel.SetActive(false);
    }
    private void ActiveChampionGetReward()
    {
        // After the final fight of a set, only the reward button stays, so the player must collect
        // the reward before moving on.
        championSkipButton.SetActive(false);
        championNextButton.SetActive(false);
        championRewardButton.SetActive(true);
    }

    public void EnableCanvasNastroi()
    {
       AudioPlayer.Instance.PlayButtons();
       settingsPanel.SetActive(true);
    }
    public void DisableCanvasNastroi()
    {
        AudioPlayer.Instance.PlayButtons();
        settingsPanel.SetActive(false);
    }
    public void EnableCanvasTuror()
    {
        logoTutor.SetActive(true);
        groupFreeChest.SetActive(false);
    }
    /// <summary>
    /// Opening the result panel hides the menu, the interface buttons and the bonus panel;
    /// LateUpdate then moves the boxer to its result-screen position.
    /// </summary>
    public void EnableCanvasWinOrFail()
    {  
        BonusPanel.SetActive(false);
        winFailePanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        InterfaceButtons.SetActive(false);
    }
    public void DisableCanvasWinOrFail()
    {
        winFailePanel.SetActive(false);
    }
    public void EnableCanvasNoADS()
    {
        noAdsPanel.SetActive(true);
    }
    public void DisableCanvasNoADS()
    {
        noAdsPanel.SetActive(false);
    }
    /// <summary>
    /// Returns to the title layout and always resets currentMode to PC, so a mode must be chosen
    /// again before To_Fight.
    /// </summary>
    public void EnableTitleScreen()
    {
        MenuBoxerSkin.instance.SetPosition(true);

        MenuBoxerSkin.instance.thisAnimator.animation.Play("idle");

        InterfaceButtons.SetActive(true);
        SettingsButton.SetActive(true);
        BackToTitleButton.SetActive(false);
        mainMenuPanel.SetActive(true);
        modeVsPcPanel.SetActive(false);
        winFailePanel.SetActive(false);
        currentMode = FightMode.PC;

        BonusPanel.SetActive(true);
    }

    /// <summary>
    /// BonusToShow is raised on every call. Pop-ups are shown at once when show is true; otherwise
    /// they are handed to RouletteController.ue to be run later, and isPopUpShowed stays false
    /// until they are actually shown.
    /// </summary>
    public void BonusAfterFight(bool show)
    {
        Saver.BonusToShow++;
        BonusManager.instance.UpdateBonusIcon();

        if (NewSurprize.instance != null && !Saver.isPopUpShowed && show)
        {
            NewSurprize.instance.ShowPopUps();
            Saver.isPopUpShowed = true;
        }

        if(NewSurprize.instance != null && !Saver.isPopUpShowed && !show)
        {
            UnityEvent action = new UnityEvent();
            action.AddListener(NewSurprize.instance.ShowPopUps);
            RouletteController.ue = action;
        }
    }

    public void DisableTitleScreen()
    {
        mainMenuPanel.SetActive(false);
        SettingsButton.SetActive(false);
        BackToTitleButton.SetActive(true);
    }
    /// <summary>
    /// Opens the achievements panel in the current scene by activating its parent and calling Init;
    /// no scene is loaded.
    /// </summary>
    public void LoadAchievmentsScene()
    {
        AchievesPanel.transform.parent.gameObject.SetActive(true);
        AchievesPanel.GetComponent<AchievementsManager>().Init();
    }

    #region other
    //смена языка
    public void SwitchLanguage()
    {
        AudioPlayer.Instance.PlayButtons();
        FirebaseAnalytics.LogEvent("Сменил_язык_игры");

        // SetEng writes "ENG" at once, so without this flag the second check would read the new
        // value and switch straight back to Russian.
        bool changed = false;
        //изменение языка игры
        if (PlayerPrefs.HasKey("Language"))
        {
            if (PlayerPrefs.GetString("Language") == "RUS" && !changed)
            {
                changed = true;
                SetEng();
            }
            if (PlayerPrefs.GetString("Language") == "ENG" && !changed)
            {
                changed = true;
                SetRus();
            }
        }
        else
        {
            // With no saved choice yet, the language is first chosen from the system language.
            SetLanguage();
        }

        LangImageUpdating();
    }

    /// <summary>
    /// A saved choice wins over the system language; without one, Russian systems get Russian and
    /// every other system gets English.
    /// </summary>
    void SetLanguage()
    {
        if (!PlayerPrefs.HasKey("Language"))
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    SetEng();
                    break;

                case SystemLanguage.Russian:
                    SetRus();
                    break;

                default:
                    SetEng();
                    break;
            }
        }
        else
        {
            switch (PlayerPrefs.GetString("Language"))
            {
                case "RUS":
                    SetRus();
                    break;

                case "ENG":
                    SetEng();
                    break;

                // An unknown stored value changes nothing.
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Saves the choice and switches the I2 localization language, then refreshes the texts that
    /// are built in code: mode unlock labels and the selected character's name.
    /// </summary>
    public void SetRus()
    {
        PlayerPrefs.SetString("Language", "RUS");
        LocalizationManager.CurrentLanguage = "Russian";

        foreach (UnlockModeForWins unlock in UnlockableModes)
        {
            unlock.UpdateUI();
        }

        if(CharacterSelection.instance != null)
        {
            CharacterSelection.instance.UpdateName(Saver.baseSkinNum);
        }
    }

    public void SetEng()
    {
        PlayerPrefs.SetString("Language", "ENG");
        LocalizationManager.CurrentLanguage = "English";

        foreach (UnlockModeForWins unlock in UnlockableModes)
        {
            unlock.UpdateUI();
        }
        if (CharacterSelection.instance != null)
        {
            CharacterSelection.instance.UpdateName(Saver.baseSkinNum);
        }
    }

    /// <summary>
    /// Keeps the language button icon in line with the saved preference, falling back to the
    /// English icon when none is saved.
    /// </summary>
    void LangImageUpdating()
    {
        if (PlayerPrefs.HasKey("Language"))
        {
            if (PlayerPrefs.GetString("Language") == "RUS")
                LangImage.GetComponent<Image>().sprite = RUSspr;
            if (PlayerPrefs.GetString("Language") == "ENG")
                LangImage.GetComponent<Image>().sprite = ENGspr;
        }
        else
            LangImage.GetComponent<Image>().sprite = ENGspr;
    }

    //choose the fight mode

    public void ChoicePCMode()
    {
        // Every Choice method follows the same pattern: store the mode, hide the title screen and
        // open the mode panel from which To_Fight is triggered.
        currentMode = FightMode.PC;

        //switch canvasses
        DisableTitleScreen();
        modeVsPcPanel.SetActive(true);
    }

    /// <summary>
    /// Raises all three skip counters; only AllSkippedAfterFight is read in this class, by
    /// ShowAdsBefore.
    /// </summary>
    public void IncAdsCounter()
    {
        Saver.AllSkippedAfterFight++;
        Saver.Ads15SkippedAfterFight++;
        Saver.Ads30SkippedAfterFight++;
    }

    public void IncAdsCounterDaily()
    {
        Saver.AllSkippedAfterFight++;
        Debug.Log("AllSkippedAfterFight " + Saver.AllSkippedAfterFight);
    }

    /// <summary>
    /// After six or more counted skips, with an ad ready and ads enabled, the counter is reset to 0
    /// and a rewarded video is shown before the fight; otherwise the fight starts at once.
    /// </summary>
    public void ShowAdsBefore(UnityAction call)
    {
        if (Saver.AllSkippedAfterFight >= 6 && Advertisement.IsReady("video") && Saver.isAdsEnabled)
        {
            Saver.AllSkippedAfterFight = 0;
            UnityEvent skipCall = new UnityEvent();
            skipCall.AddListener(call);

            UnityEvent reward = new UnityEvent();
            reward.AddListener(call);

            // The same call is attached to both the skip and the reward event, so the fight starts
            // whether or not the video is watched to the end.
            AdsManager.instance.ShowRewardedAd(skipCall, "video", null, reward);
        }
        else
            call.Invoke();
    }

    /// <summary>
    /// Slides both hands to x = 0, waits handAnimTime and then starts the mode stored in
    /// currentMode; training never goes through the ad check.
    /// </summary>
    public void To_Fight()
    {
        leftHand.DOAnchorPosX(0, handAnimTime);
        rightHand.DOAnchorPosX(0, handAnimTime);

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(handAnimTime);
        seq.AppendCallback(() =>
        {
            switch (currentMode)
            {
                case FightMode.PC:
                    ShowAdsBefore(StartPCMode);
                    break;
                case FightMode.Training:
                    StartTrainingMode();
                    break;
                case FightMode.Champion:
                    ShowAdsBefore(StartChampionMode);
                    break;
                case FightMode.Friend:
                    ShowAdsBefore(StartHotSeat);
                    break;
                case FightMode.Online:
                    ShowAdsBefore(StartOnlinePVP);
                    break;
                default:
                    break;
            }
        });
    }

    /// <summary>
    /// Called only through Invoke by name from StartChampionMode.
    /// </summary>
    void ChampionLoad()
    {
        SceneManager.LoadScene("Champion");
    }

    //fight mode---------------Champion----------------------

    void _choiceChampion()
    {
        // Shared by ChoiceChampionMode and LeaveChampion once no unfinished championship is left.
        currentMode = FightMode.Champion;


        //switch canvasses
        DisableTitleScreen();
        modeVsPcPanel.SetActive(true);
    }
    public void ChoiceChampionMode()
    {
        // A value of -1 in either field means there is no championship in progress, so mode
        // selection opens directly; otherwise the player is first asked whether to leave it.
        if (Saver.championSkinNum == -1 || Saver.championSetNum == -1)
        {//completed or thare is no activ championship
            _choiceChampion();
        }
        else
        {// сhallenge is not completed, offer to leave it
            championExitPanel.SetActive(true);
        }
    }

    public void DisableContinueChampPanel()
    {
        championExitPanel.SetActive(false);
    }

    public void LeaveChampion()
    {
        // Progress is reset before the choice opens, so StartChampionMode will then take the newly
        // selected boxer.
        Saver.ResetChampionProgress();

        championExitPanel.SetActive(false);
        _choiceChampion();
    }


    //end mode-----------------Champion----------------------
    //fight mode---------------OnlinePVP---------------------
    public void ChoiceOnlinePVP()
    {
        currentMode = FightMode.Online;

        //switch canvasses
        DisableTitleScreen();
        modeVsPcPanel.SetActive(true);
    }
    //end mode-----------------OnlinePVP---------------------
    //fight mode---------------Training----------------------
    public void ChoiceTraining()
    {
        currentMode = FightMode.Training;

        //switch canvasses
        DisableTitleScreen();
        modeVsPcPanel.SetActive(true);
    }
    //end mode-----------------Taining-----------------------

    //fight mode---------------HotSeat----------------------
    public void ChoiceHotSeat()
    {
        currentMode = FightMode.Friend;

        //switch canvasses
        DisableTitleScreen();
        modeVsPcPanel.SetActive(true);
    }

    /// <summary>
    /// Stores the selected boxer as the base skin, clears its new mark and flags a random opponent
    /// before loading the side choice scene.
    /// </summary>
    private void StartPCMode()
    {
        //set boxer
        Saver.baseSkinNum = id_char + 1;
        Saver.RemoveNewSign(Saver.baseSkinNum);

        FirebaseAnalytics.LogEvent("Начал_бой_против_компьютера");
        Saver.isRandomEnemy = true;
        //load scene
        SceneManager.LoadScene("SideChoice");
    }

    private void StartTrainingMode()
    {
        //set boxer
        Saver.baseSkinNum = id_char + 1;
        Saver.RemoveNewSign(Saver.baseSkinNum);

        FirebaseAnalytics.LogEvent("Начал_тренеровку");
        Saver.isRandomEnemy = false;
        SceneManager.LoadScene("SideChoiceTraining");
    }

    private void StartOnlinePVP()
    {
        //set boxer
        Saver.baseSkinNum = id_char + 1;
        Saver.RemoveNewSign(Saver.baseSkinNum);

        FirebaseAnalytics.LogEvent("Начал_бой_в_Онлайн_ПВП");
        Saver.isRandomEnemy = true;
        SceneManager.LoadScene("SideChoiceOnlinePVP");
    }

    private void StartHotSeat()
    {
        // Unlike the other modes, hot seat does not change baseSkinNum; isHotSeat stays set until
        // the menu's Awake clears it.
        Saver.isRandomEnemy = false;

        FirebaseAnalytics.LogEvent("Начал_бой_в_режиме_ХотСит");
        Saver.isHotSeat = true;
        SceneManager.LoadScene("SideChoiceHotSeat");

    }
    //end mode-----------------HotSeat----------------------

    private void StartChampionMode()
    {

        // An unfinished championship keeps the boxer it started with; a new boxer is only taken
        // when none is stored.
        if (Saver.championSkinNum == -1)
        {
            Saver.championSkinNum = id_char + 1;
            Saver.RemoveNewSign(Saver.championSkinNum);
        }

        // The scene loads 0.7 seconds later through the named Invoke.
        Invoke("ChampionLoad", .7f);
    }

    /// <summary>
    /// Continues the championship straight from the result screen, going through the same hand
    /// animation and ad check as a new fight.
    /// </summary>
    public void nextChampion()
    {
        FirebaseAnalytics.LogEvent("Продолжил_Турнир");
        currentMode = FightMode.Champion;
        To_Fight();
    }
    //#######################Логика Бонуса за револьт порт (бестолковая)

    public void BuyBonusChest()
    {
        // The chest costs 600 coins; with less money nothing happens and no message is shown.
        if(Saver.money >= 600)
        {
            Saver.money -= 600;
            FreeChestRoulette.RouletteStart();
            EnableTitleScreen();
        }
    }

    //#######################Конец логика Бонуса

    public void ShowNewSkinPopup(int skinNo)
    {
        // Plays applause, opens the skin pop-up and passes it the skin number to display.
        AudioPlayer.Instance.PlayApplause();
        PopupBoxerSkin.SetActive(true);
        PopUpBoxer.instance.SetSkin(skinNo);
    }

    #region DeleteSave
    //DebugMethod (for editor)
    public void DeleteAllSaves()
    {
        // Reloading the active scene runs Awake again against the cleared data.
        Saver.DeleteAll();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void UnlockAllCharacters()
    {
        // Skin numbers run from 1 to charsCount inclusive, so with charsCount 5 skins 1 to 5 are
        // unlocked.
        for (int i = 1; i < Saver.charsCount + 1; i++)
        {
            Saver.MakeAvailable(i, true);
        }
    }
    public void AddGold()
    {
        Saver.AddMoney(5000);
    }
    #endregion
    #endregion

    #region RateThisApp
    /// <summary>
    /// Opens the store page and 0.7 seconds later grants the rating bonus.
    /// </summary>
    public void RateGame()
    {
        FirebaseAnalytics.LogEvent("Нажал_на_Оценить_Игру");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.SymeLia.Punchmasters");
        Invoke("RateGameLater", .7f);
    }

    void RateGameLater()
    {
        // The 1000 coins are paid only the first time; isRated is set afterwards so later presses
        // pay nothing.
        if(!Saver.isRated)
            Saver.AddMoney(1000);
        Saver.isRated = true;
    }
    #endregion

    #region BattleResults
    //NonActive
    public void AddWins()
    {

    }
    /// <summary>
    /// The text shows double goldReward, while the money animation is given goldReward itself, on
    /// top of the training reward that Awake already animated.
    /// </summary>
    public void GetTrainingX2()
    {
        FirebaseAnalytics.LogEvent("Получил_Х2_после_тренеровки");
        MoneyCongrats.text = (goldReward * 2).ToString();
        MoneyCongratsGO.SetActive(true);
        MoneyController.instance.currentWinCount = goldReward;
        MoneyController.instance.winMoneyAnim();
    }
    #endregion

    #region LobbyMusic
    void PlayLobbyMusic()
    {
        // The music player may not exist in this scene, so the call is skipped when it is missing.
        if (AudioPlayerMusic.Instance != null)
        {
            AudioPlayerMusic.Instance.PlayLobbyMusic();
        }
    }
    #endregion
}
