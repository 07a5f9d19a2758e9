/*
 * Drives the game through its scenes to test the start flow, fights against the computer, damage
 * and cooldown scaling, and the win payout. Game state lives in static stores such as Saver and
 * scene singletons. Each test is reset first, then advanced frame by frame through EngineHost.
 * Battle writes the fight settings into Saver, loads SideChoice and then Battle. Blows hooks a
 * per-tick watcher that logs every HP drop, and AssertBlows checks each logged drop against the
 * two allowed damage values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Fresh;

// The start, a fight against the computer, and the fight's rules.
public class StartAndFightTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Fresh.Start runs before every test and no
    /// Saver or scene state leaks between them.
    /// </summary>
    public StartAndFightTests() => Fresh.Start();

    // A fight against the AI, the player on the left unless told.
    static BattleController Battle(bool championship = false, int streak = 0, int kills = 0, bool playerLeft = true)
    {
        Menu();
        Saver.isRandomEnemy = false;
        Saver.EnemySkinNum = 2;
        Saver.isChampionship = championship;
        Saver.championSkinNum = 1;
        Saver.KillStreak = streak;
        Saver.championCountKill = kills;
        SceneManager.LoadScene("SideChoice");
        // BattleInfo.instance is set only after SideChoice has loaded and before Battle loads, so
        // the chosen side is in place when the fight scene starts.
        BattleInfo.instance.PlayerIsLeft = playerLeft;
        SceneManager.LoadScene("Battle");
        return BattleController.instance;
    }

    // The HP each side loses, blow by blow, while `play` runs.
    static (List<float> left, List<float> right) Blows(BattleController b, Action play)
    {
        var left = new List<float>();
        var right = new List<float>();
        // These baselines are refreshed after every tick, so each drop is counted once as its own
        // blow; HP rises are never logged.
        float l = b.L_BoxerHP, r = b.R_BoxerHP;
        Action<float> watch = dt =>
        {
            if (b.L_BoxerHP < l) left.Add(l - b.L_BoxerHP);
            if (b.R_BoxerHP < r) right.Add(r - b.R_BoxerHP);
            l = b.L_BoxerHP; r = b.R_BoxerHP;
        };
        // The watcher runs once per engine tick while play advances the engine, so two hits within
        // one tick would show up as one summed blow.
        EngineHost.Tickers += watch;
        try { play(); }
        finally { EngineHost.Tickers -= watch; }
        return (left, right);
    }

    static void AssertBlows(List<float> blows, float scale)
    {
        Assert.NotEmpty(blows);
        // Each blow must equal 10 or 7 times the scale, within 1e-3; with scale 1.7 the allowed
        // values are 17 and 11.9.
        foreach (float d in blows) Assert.True(Math.Abs(d - 10 * scale) < 1e-3 || Math.Abs(d - 7 * scale) < 1e-3, "blow of " + d);
    }

    [Fact]
    public void NewSaveGoesStraightIntoTheTutorialFight()
    {
        // With a fresh save, one step after start lands in SideChoice with a random enemy that
        // wears a different skin from the player.
        Scenes.Start();
        EngineHost.Step();
        Assert.Equal("SideChoice", SceneName);
        Assert.True(BattleInfo.instance.IsRandomEnemy);
        Assert.NotEqual(BattleInfo.instance.PlayerSkin, BattleInfo.instance.EnemySkin);
        Assert.Equal("main_boxers", AssetBundles_Manager.instance.allBoxers.name);
        Reach("Battle", 10);
        Assert.True(BattleController.instance.IsTutorial);
        Assert.NotNull(BattleStats.instance);
        Assert.NotNull(AudioPlayerMusic.Instance);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ReturningSaveStartsInMainMenuWithFightersFromTheAvatarsBundle()
    {
        // The money is added before the menu loads, so the counter's first text is already 420.
        Saver.AddMoney(420);
        MainMenu_manager menu = Menu();
        Assert.Equal("420", MoneyController.instance.MoneyText.text);
        Assert.True(EngineHost.RunUntil(() => AudioPlayerMusic.Instance.GetComponent<AudioSource>().isPlaying, 3));
        menu.ChoicePCMode();
        EngineHost.Step();
        Transform content = CharacterSelection.instance.GetComponent<UnityEngine.UI.ScrollRect>().content;
        Assert.Equal((int)Saver.charsCount, content.childCount);
        for (int i = 0; i < content.childCount; i++)
        {
            SelectorAvatar avatar = content.GetChild(i).GetComponent<SelectorAvatar>();
            // Each avatar's sprite name must be the bundle path built from that avatar's own
            // skinNo.
            Assert.Equal("Assets/InBundles/avatarSelect/avatar" + avatar.skinNo + ".png", avatar.SkinImage.sprite.name);
        }
        Assert.Equal(1, content.GetChild(0).GetComponent<SelectorAvatar>().skinNo);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PcFightWonByDragsEndsInMainMenuPayingTheDaysFirstWin()
    {
        MainMenu_manager menu = Menu();
        menu.ChoicePCMode();
        menu.To_Fight();
        Reach("Battle", 10);
        EngineHost.Run(0.5f);
        BattleController b = BattleController.instance;
        BoxerController player = b.IsLeftPlayer ? b.LeftBoxer : b.RightBoxer;
        Func<bool> ko = () => b.L_BoxerHP <= 0 || b.R_BoxerHP <= 0;
        var (left, right) = Blows(b, () =>
        {
            // Alternates left and right fists for at most 100 drags, and stops as soon as either
            // side's HP reaches zero.
            for (int i = 0; i < 100 && !ko(); i++) Program.Punch(i % 2 == 0 ? player.LFistDraggable : player.RFistDraggable, ko);
        });
        // The player's blows do base damage; the AI's too with no win streak.
        AssertBlows(b.IsLeftPlayer ? right : left, 1);
        Assert.True((b.IsLeftPlayer ? b.R_BoxerHP : b.L_BoxerHP) <= 0);
        EngineHost.Step();
        Assert.Equal(WinFailStatus.Win, Saver.winFailStatus);
        Assert.True(BoxerSpriteInfo.instance.IsPlayerWon);
        // After a win the player's skin is expected in R_SkinNumber and the enemy's in
        // L_SkinNumber, whichever side the player fought on.
        Assert.Equal(BattleInfo.instance.PlayerSkin, BoxerSpriteInfo.instance.R_SkinNumber);
        Assert.Equal(BattleInfo.instance.EnemySkin, BoxerSpriteInfo.instance.L_SkinNumber);

        Reach("Fatality", 5);
        Assert.True(EngineHost.RunUntil(() =>
        {
            GameObject tooth = Program.Tooth();
            // Taps the tooth on every tenth frame only, until the fatality scene hands back to
            // MainMenu.
            if (tooth != null && Time.frameCount % 10 == 0) Program.Tap(tooth);
            return SceneName == "MainMenu";
        }, 60));
        int before = Saver.money;
        BattleResults results = Scenes.Find<BattleResults>();
        Assert.True(EngineHost.RunUntil(() => results.NextButton.interactable, 10));
        Assert.True(results.FirstVictory.activeSelf);
        Assert.False(results.Victory.activeSelf);
        BattleStats s = BattleStats.instance;
        // The first win of the day pays 150. Fatality adds 50, first hit 30, head hit 15, and each
        // combo step 5.
        Assert.Equal(150 + (s.hasFatality ? 50 : 0) + (s.hasFirstHit ? 30 : 0) + (s.hasHeadHit ? 15 : 0) + 5 * s.hasCombo, results.reward);
        Assert.Equal(before + results.reward, (int)Saver.money);
        Assert.Equal(Saver.money.ToString(), MoneyController.instance.MoneyText.text);
        Assert.Equal(1, (int)Saver.WinsCount);
        Assert.Equal(1, (int)Saver.KillStreak);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(false, 10, 0, 1.7f)]
    [InlineData(true, 10, 5, 1.2f)]
    public void AiBlowsGrowWithStreakOrChampionshipKills(bool championship, int streak, int kills, float scale)
    {
        BattleController b = Battle(championship, streak, kills);
        EngineHost.Run(0.5f);
        var (left, right) = Blows(b, () =>
        {
            // The player fights from the left and punches until the AI's blows bring the player's
            // HP below 70, so the left list collects the AI's hits.
            for (int i = 0; i < 30 && b.L_BoxerHP >= 70; i++) Program.Punch(i % 2 == 0 ? b.LeftBoxer.LFistDraggable : b.LeftBoxer.RFistDraggable, () => b.L_BoxerHP < 70);
        });
        AssertBlows(left, scale);
        // The player's own blows stay at base damage.
        AssertBlows(right, 1);
    }

    [Theory]
    [InlineData(false, 0, 0, 1.2f)]
    [InlineData(false, 10, 0, 0.9f)]
    [InlineData(false, 30, 0, 0.5f)]
    [InlineData(true, 30, 10, 0.9f)]
    public void AiCooldownShortensWithTheStreak(bool championship, int streak, int kills, float interval)
    {
        BattleController b = Battle(championship, streak, kills);
        BoxerController ai = b.RightBoxer;
        // Pinning the cooldown at 1 and the punch duration at 0.2 leaves the streak and kill count
        // as the only things that change the interval.
        ai.minCooldown = ai.maxCooldown = 1;
        ai.minDuration = ai.maxDuration = 0.2f;
        var punches = new List<float>();
        bool was = false;
        EngineHost.RunUntil(() =>
        {
            // A punch is counted on the rising edge of IsRightHit, so one long hit is recorded
            // once.
            if (b.IsRightHit && !was) punches.Add(Time.time);
            was = b.IsRightHit;
            return punches.Count == 3;
        }, 10);
        Assert.Equal(3, punches.Count);
        // The gap is measured between the second and third punches, which leaves out the first
        // punch's start delay; with streak 30 it must fall in 0.5 to 0.55.
        Assert.InRange(punches[2] - punches[1], interval, interval + 0.05f);
    }

    [Fact]
    public void KnockedOutPlayerCannotPunchAndTheFightIsRecordedLost()
    {
        BattleController b = Battle(playerLeft: false);
        // With HP at 1, the AI's next blow drives it below zero while the player is still
        // mid-drag.
        b.R_BoxerHP = 1;
        FistDraggable fist = b.RightBoxer.LFistDraggable;
        // The pointer is placed at the fist's screen position so the drag begins on the fist
        // itself.
        var data = new PointerEventData(EventSystem.current) { position = Camera.main.WorldToScreenPoint(fist.transform.position) };
        ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.beginDragHandler);
        Assert.True(EngineHost.RunUntil(() => b.R_BoxerHP < 0, 20));
        ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.endDragHandler);
        // Ending the drag after the knockout must not register a hit, and the fist still reports
        // HasHit.
        Assert.False(b.IsRightHit);
        Assert.True(fist.HasHit);
        EngineHost.Run(1);
        Assert.Equal(100, b.L_BoxerHP);
        Assert.Equal(WinFailStatus.Fail, Saver.winFailStatus);
        Assert.False(BoxerSpriteInfo.instance.IsPlayerWon);
        // Skin 2 is the EnemySkinNum that Battle sets, and it sits in R_SkinNumber after the loss.
        Assert.Equal(2, BoxerSpriteInfo.instance.R_SkinNumber);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PunchLandingNowhereCountsAMiss()
    {
        BattleController b = Battle();
        // The AI is switched off and moved 30 units right, so the player's punch can only miss.
        b.RightBoxer.IsAI = false;
        b.RightBoxer.transform.position += new Vector3(30, 0, 0);
        EngineHost.Step();
        int misses = BattleStats.instance.MissCount;
        Program.Punch(b.LeftBoxer.LFistDraggable, () => false);
        Assert.False(b.IsLeftHit);
        Assert.Equal(misses + 1, BattleStats.instance.MissCount);
        Assert.Equal(1, Saver.GetAchievementScore(AchievementEnum.NonAchiever));
        Assert.Equal(100, b.R_BoxerHP);
    }

    [Theory]
    [InlineData(true, true, true, true, 3, 260)]
    [InlineData(false, false, false, false, 1, 105)]
    public void BattleResultsTallyTheWin(bool firstToday, bool fatality, bool firstHit, bool headHit, int combo, int reward)
    {
        Saver.isFirstTime = false;
        Scenes.Start();
        BattleStats stats = BattleStats.instance;
        stats.hasFatality = fatality;
        stats.hasFirstHit = firstHit;
        stats.hasHeadHit = headHit;
        stats.hasCombo = combo;
        // A LastDayWin of 0 counts as no win today. Today's day count since DateTime.MinValue
        // marks a win already taken today.
        Saver.LastDayWin = firstToday ? 0 : DateTime.Today.Subtract(DateTime.MinValue).Days;
        Saver.winFailStatus = WinFailStatus.Win;
        EngineHost.Step();
        Assert.Equal("MainMenu", SceneName);
        int before = Saver.money;
        BattleResults results = Scenes.Find<BattleResults>();
        Assert.True(EngineHost.RunUntil(() => results.NextButton.interactable, 10));
        Assert.Equal(reward, results.reward);
        Assert.Equal(before + reward, (int)Saver.money);
        Assert.Equal(firstToday, results.FirstVictory.activeSelf);
        Assert.Equal(!firstToday, results.Victory.activeSelf);
        Assert.Equal(fatality, results.Fatality.activeSelf);
        Assert.Equal(firstHit, results.FirstHit.activeSelf);
        Assert.Equal(headHit, results.HeadHit.activeSelf);
        // The combo line appears in both cases because both give a combo of at least 1.
        Assert.True(results.Combo.activeSelf);
        // Paying a win stamps today's day count into LastDayWin.
        Assert.Equal(DateTime.Today.Subtract(DateTime.MinValue).Days, (int)Saver.LastDayWin);
    }
}
