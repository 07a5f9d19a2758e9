using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Fresh;

// Achievements (levels, coins, pop-ups, new marks, Terminator) and Play Games sign-in.
public class AchievementsTests
{
    public AchievementsTests() => Fresh.Start();

    static BattleStats Menu()
    {
        Fresh.Menu();
        return BattleStats.instance;
    }

    [Fact]
    public void FirstHitOfTheTutorialReachesCrusherPaysQueuesItsPopUpAndMarksItNew()
    {
        Scenes.Start();
        Reach("Battle", 10);
        BattleStats stats = BattleStats.instance;
        BattleController battle = BattleController.instance;
        BoxerController player = battle.IsLeftPlayer ? battle.LeftBoxer : battle.RightBoxer;
        int money = Saver.money;
        for (int i = 0; Saver.GetAchievementLevel(AchievementEnum.Crusher) == 0 && i < 20; i++)
            Program.Punch(i % 2 == 0 ? player.LFistDraggable : player.RFistDraggable, () => false);
        Assert.Equal(1, Saver.GetAchievementLevel(AchievementEnum.Crusher));
        Assert.Equal(money + Paid(), (int)Saver.money);
        Assert.True(PlayerPrefs.HasKey("NewAchievement"));
        Assert.Equal('1', ((string)Saver.achievesNew)[(int)AchievementEnum.Crusher]);

        // The queued panels show one at a time, ShowDelay apart; Crusher's pop-up tells its level and coins.
        var seen = new HashSet<Transform>();
        foreach (Transform shownBefore in stats.AchievesParent) seen.Add(shownBefore);
        var times = new List<float>();
        AchievementPopUp crusher = null;
        Assert.True(EngineHost.RunUntil(() =>
        {
            foreach (Transform shown in stats.AchievesParent)
                if (seen.Add(shown)) times.Add(Time.time);
            AchievementPopUp p = stats.AchievesParent.GetComponentInChildren<AchievementPopUp>();
            if (p != null && p.thisAchievement == AchievementEnum.Crusher) crusher = p;
            return crusher != null;
        }, 10));
        for (int i = 1; i < times.Count; i++) Assert.True(times[i] - times[i - 1] > stats.ShowDelay - 0.01f, string.Join(" ", times));
        EngineHost.Step();
        Assert.Equal("1 / 12", crusher.LevelText.text);
        Assert.Equal("+50", crusher.RewardText.text);

        // The player leaves the fight: the menu's mark shows; the panel shows the level and clears the mark.
        Scenes.Find<PauseButton>().LoadMainMenu();
        EngineHost.Step();
        MainMenu_manager menu = MainMenu_manager.instance;
        Assert.Equal(new List<bool> { true, false }, PlayGamesPlatform.Instance.SignInAttempts);
        Assert.True(menu.AchievesNewIcon.GetComponent<Image>().enabled);
        Click("AchievementsButton");
        AchievementsManager panel = menu.AchievesPanel.GetComponent<AchievementsManager>();
        Assert.True(panel.gameObject.activeInHierarchy);
        int row = (int)AchievementEnum.Crusher;
        Assert.Equal("1 / 12", panel.LevelTexts[row].text);
        Assert.Equal(Saver.GetAchievementScore(AchievementEnum.Crusher) + " / 3", panel.ProgressTexts[row].text);
        Assert.True(panel.NewMarks[row].activeSelf);
        Assert.Equal('0', ((string)Saver.achievesNew)[row]);
        Assert.False(menu.AchievesNewIcon.GetComponent<Image>().enabled);
        Assert.False(PlayerPrefs.HasKey("NewAchievement"));

        // The next new level marks it again.
        stats.UpdateAchievement(AchievementEnum.Gladiator);
        Assert.True(menu.AchievesNewIcon.GetComponent<Image>().enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SignInByTheButtonTintsItOpensPlayGamesAchievementsAndReportsLevels()
    {
        BattleStats stats = Menu();
        PlayGamesPlatform games = PlayGamesPlatform.Instance;
        Image button = Named("GpsLogIn").GetComponent<Image>();
        Assert.Equal(new List<bool> { true }, games.SignInAttempts);
        Assert.Equal(Color.white, button.color);
        Assert.False(Named("GoogleAchievements").GetComponent<Button>().interactable);

        PlayGamesPlatform.SignInSucceeds = true;
        Click("GpsLogIn");
        EngineHost.Step();
        Assert.Equal(new List<bool> { true, false }, games.SignInAttempts);
        Assert.Equal((Color)new Color32(142, 214, 86, 255), button.color);
        Click("GoogleAchievements");
        Assert.Equal(1, games.AchievementsUIShown);
        stats.UpdateAchievement(AchievementEnum.Champion4);
        stats.UpdateAchievement(AchievementEnum.Dominator);
        Assert.Equal("ACHIEVEMENT_ID_CHAMPION4_1", Assert.Single(games.ReportedProgress).Key);
        Assert.Equal("ACHIEVEMENT_ID_DOMINATOR", Assert.Single(games.Increments).Key);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EachLevelPaysItsOwnRewardAtItsThresholdAndSignedOutNothingIsReported()
    {
        BattleStats stats = Menu();
        int money = Saver.money;
        stats.UpdateAchievement(AchievementEnum.Gladiator);
        Assert.Equal(money + 50, (int)Saver.money);
        stats.UpdateAchievement(AchievementEnum.Gladiator);
        Assert.Equal(1, Saver.GetAchievementLevel(AchievementEnum.Gladiator));
        stats.UpdateAchievement(AchievementEnum.Gladiator);
        Assert.Equal(2, Saver.GetAchievementLevel(AchievementEnum.Gladiator));
        Assert.Equal(money + 150, (int)Saver.money);
        Assert.Equal(money + 150 + "", MoneyController.instance.MoneyText.text);
        stats.UpdateAchievement(AchievementEnum.Champion4);
        Assert.Empty(PlayGamesPlatform.Instance.ReportedProgress);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ManyPointsAtOnceGainOneLevelACallAndMarkItNew()
    {
        BattleStats stats = Menu();
        stats.UpdateAchievement(AchievementEnum.Destroyer, 50);
        Assert.Equal(50, Saver.GetAchievementScore(AchievementEnum.Destroyer));
        Assert.Equal(1, Saver.GetAchievementLevel(AchievementEnum.Destroyer));
        stats.UpdateAchievement(AchievementEnum.Destroyer, 1);
        Assert.Equal(2, Saver.GetAchievementLevel(AchievementEnum.Destroyer));
        Assert.Equal(150, (int)Saver.money);
        MainMenu_manager.instance.LoadAchievmentsScene();
        Assert.True(MainMenu_manager.instance.AchievesPanel.GetComponent<AchievementsManager>().NewMarks[(int)AchievementEnum.Destroyer].activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TerminatorComesOnlyWhenEveryOtherAchievementIsCompleteAndCompleteOnesTakeMorePoints()
    {
        BattleStats stats = Menu();
        foreach (Achievement a in stats.AchData.allAchievements)
            if (a.ID != AchievementEnum.Terminator && a.ID != AchievementEnum.Crusher) Saver.SetAchievementLevel(a.ID, a.Levels.Length);
        stats.UpdateAchievement(AchievementEnum.Gladiator);
        Assert.Equal(0, Saver.GetAchievementLevel(AchievementEnum.Terminator));

        int[] levels = stats.AchData.allAchievements[(int)AchievementEnum.Crusher].Levels;
        Saver.SetAchievementLevel(AchievementEnum.Crusher, levels.Length - 1);
        Saver.AddAchievementScore(AchievementEnum.Crusher, levels[levels.Length - 1] - 1);
        stats.UpdateAchievement(AchievementEnum.Crusher);
        Assert.Equal(levels.Length, Saver.GetAchievementLevel(AchievementEnum.Crusher));
        Assert.Equal(1, Saver.GetAchievementLevel(AchievementEnum.Terminator));
        stats.UpdateAchievement(AchievementEnum.Crusher);
        Assert.Equal(levels[levels.Length - 1] + 1, Saver.GetAchievementScore(AchievementEnum.Crusher));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AWinAfterWinnerIsCompleteIsStillCounted()
    {
        BattleStats stats = Menu();
        Saver.SetAchievementLevel(AchievementEnum.Winner, stats.AchData.allAchievements[0].Levels.Length);
        Saver.winFailStatus = WinFailStatus.Win;
        SceneManager.LoadScene("MainMenu");
        Assert.Equal(1, (int)Saver.KillStreak);
        Assert.Equal(1, (int)Saver.WinsCount);
        Assert.Equal(WinFailStatus.Nothing, Saver.winFailStatus);
        Assert.Empty(EngineHost.Exceptions);
    }
}
