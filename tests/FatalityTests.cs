/*
 * Plays fights only as far as the knockout: KnockOut starts a fight as the player would, zeroes
 * the loser's HP and waits for the Fatality scene, then PlayTeeth and ToMainMenu run the teeth
 * mini-game and the rest of the scene back to MainMenu. ToMainMenu watches every frame on the way
 * and reports whether the finishing-move animator and the video panel were ever shown, since
 * either may be active for only part of the scene. The tests then check IsFatality, the Fatality
 * achievement, BattleStats, the ad counters in Saver, and the Advertisement.Shown and
 * NativeShare.Shared records.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Fresh;

// The finishing-move scene (phases, teeth mini-game, endings, ads after the fight) and its video.
public class FatalityTests
{
    /// <summary>
    /// Each test starts from a new save; those that clear isFirstTime reach the fight through
    /// MainMenu rather than the tutorial.
    /// </summary>
    public FatalityTests() => Fresh.Start();

    // A fight as the player starts it (the tutorial from a new save, else from MainMenu), ended by
    // the last punch, up to the finishing-move scene the battle loads (built, not yet started).
    static FatalityAnimationController KnockOut(bool playerWins, bool hotSeat = false)
    {
        if (Saver.isFirstTime) Scenes.Start();
        else
        {
            // Reuses the menu already open when a test calls KnockOut more than once.
            if (MainMenu_manager.instance == null) Menu();
            if (hotSeat) MainMenu_manager.instance.ChoiceHotSeat(); else MainMenu_manager.instance.ChoicePCMode();
            MainMenu_manager.instance.To_Fight();
        }
        Assert.True(EngineHost.RunUntil(() => BattleController.instance != null, 15));
        // One frame lets the battle finish setting up before its HP is changed.
        EngineHost.Step();
        BattleController battle = BattleController.instance;
        // The loser's HP is zeroed: a left-side player who wins zeroes the right boxer, a
        // right-side player who wins zeroes the left.
        if (playerWins == battle.IsLeftPlayer) battle.R_BoxerHP = 0; else battle.L_BoxerHP = 0;
        Reach("Fatality", 5);
        // Returned before the scene's first frame; callers step when they need it started.
        return Scenes.Find<FatalityAnimationController>();
    }

    // The player taps falling teeth (up to `taps` of them) until the mini-game ends.
    static void PlayTeeth(int taps)
    {
        TeethMiniGame game = Scenes.Find<TeethMiniGame>();
        Assert.True(EngineHost.RunUntil(() =>
        {
            GameObject tooth = Program.Tooth();
            // At most one falling tooth is tapped per frame, and only while fewer than taps have
            // hit.
            if (tooth != null && game.HitCount < taps) Program.Tap(tooth);
            // The wait ends when the mini-game object goes inactive, within 30 seconds.
            return !game.gameObject.activeInHierarchy;
        }, 30));
    }

    // Runs to MainMenu; tells whether the finishing move and the video panel showed on the way.
    static (bool move, bool panel) ToMainMenu(FatalityAnimationController fatality)
    {
        GameObject panel = Scenes.Find<VideoController>().transform.parent.gameObject;
        bool move = false, shown = false;
        Assert.True(EngineHost.RunUntil(() =>
        {
            // Once Fatality is left, only MainMenu ends the wait; any scene in between keeps it
            // going.
            if (SceneName != "Fatality") return SceneName == "MainMenu";
            // Or-ed every frame, since either may show for part of the scene only.
            move |= fatality.FatalityAnimator != null && fatality.FatalityAnimator.gameObject.activeSelf;
            shown |= panel.activeSelf;
            return false;
        }, 30));
        // Time scale must be back to 1 after the scene, whatever slowed it.
        Assert.Equal(1f, Time.timeScale);
        return (move, shown);
    }

    [Fact]
    public void WonFightWithEnoughTeethEndsWithTheFinishingMoveAndCountsIt()
    {
        Saver.isFirstTime = false;
        FatalityAnimationController fatality = KnockOut(true);
        // One frame starts the scene and shows the mini-game.
        EngineHost.Step();
        TeethMiniGame game = TeethMiniGame.instance;
        Assert.True(game.gameObject.activeInHierarchy);
        // One UI slot per tooth needed.
        Assert.Equal(game.TeethNeeded, game.UIPanel.childCount);
        PlayTeeth(int.MaxValue);
        Assert.True(fatality.IsFatality);
        // Each slot's first child lights up for a tooth hit.
        for (int i = 0; i < game.TeethNeeded; i++) Assert.True(game.UIPanel.GetChild(i).GetChild(0).gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => fatality.FatalityAnimator.gameObject.activeSelf, 5));
        // The finishing blow's extra (PrefatalityHitSound) showed on its time.
        Assert.Contains(fatality.PreFatalityEnd1Addon, adds => adds.transform.GetChild(0).gameObject.activeSelf);

        // The download has no server to reach, so there is no video to share.
        (bool move, bool panel) = ToMainMenu(fatality);
        Assert.True(move);
        // No video was loaded, so the panel never showed.
        Assert.False(panel);
        Assert.Equal(1, Saver.GetAchievementScore(AchievementEnum.Fatality));
        Assert.True(BattleStats.instance.hasFatality);
        // The shared sprite info is gone once MainMenu is reached.
        Assert.True(BoxerSpriteInfo.instance == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WonFightWithTooFewTeethEndsWithoutTheFinishingMove()
    {
        Saver.isFirstTime = false;
        FatalityAnimationController fatality = KnockOut(true);
        // One tap only, fewer than needed.
        PlayTeeth(1);
        Assert.Equal(1, TeethMiniGame.instance.HitCount);
        Assert.False(fatality.IsFatality);

        (bool move, bool panel) = ToMainMenu(fatality);
        Assert.False(move);
        Assert.Equal(0, Saver.GetAchievementScore(AchievementEnum.Fatality));
        Assert.False(BattleStats.instance.hasFatality);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WhenEveryToothIsNeededTheGameWaitsForTheLastOneToFall()
    {
        Saver.isFirstTime = false;
        FatalityAnimationController fatality = KnockOut(true);
        TeethMiniGame game = Scenes.Find<TeethMiniGame>();
        // Needed and total are both 3, so the last tooth to fall must be hit too.
        game.toothNeededRotation = game.toothTotalRotation = new[] { 3 };
        PlayTeeth(int.MaxValue);
        Assert.Equal(3, game.HitCount);
        Assert.True(fatality.IsFatality);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DressingTheFigureAgainShowsTheDamageDoneSince()
    {
        Saver.isFirstTime = false;
        FatalityAnimationController fatality = KnockOut(true);
        // Two frames let the figure dress itself.
        EngineHost.Step();
        EngineHost.Step();
        AnimatedBoxerSpriteSetup figure = fatality.PreFatalityAnimator.GetComponent<AnimatedBoxerSpriteSetup>();
        MeshRenderer nose = Named(figure.transform, "damageU").GetComponent<MeshRenderer>();
        Assert.False(nose.enabled);
        // Nose damage set after dressing shows only once ReStart reads it again.
        BoxerSpriteInfo.instance.R_Nose = 2;
        figure.ReStart();
        Assert.True(nose.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DownloadedVideoPlaysAndSharingOrClosingItEndsTheScene()
    {
        Saver.isFirstTime = false;
        // A 64-byte file in the temp folder, written once and used by both passes.
        string file = Path.Combine(Path.GetTempPath(), "fatality-test.mp4");
        File.WriteAllBytes(file, new byte[64]);
        // The first pass shares, the second closes.
        foreach (bool share in new[] { true, false })
        {
            KnockOut(true);
            VideoController vc = Scenes.Find<VideoLoader>().vc;
            EngineHost.Step();
            vc.Load(file); // VideoLoader's hand-off once its download is done
            PlayTeeth(int.MaxValue);

            GameObject panel = vc.transform.parent.gameObject;
            // The panel shows within 15 seconds of the mini-game, and the image fades in above 0.9
            // alpha.
            Assert.True(EngineHost.RunUntil(() => panel.activeSelf, 15));
            RawImage image = vc.GetComponent<RawImage>();
            Assert.True(EngineHost.RunUntil(() => image.color.a > 0.9f, 2));
            Assert.True(vc.shareButton.interactable);
            Assert.True(vc.videoPlayer.isPlaying);
            // The player renders into the texture the RawImage shows.
            Assert.Same(vc.videoPlayer.targetTexture, image.texture);
            // The scene waits on the panel until the player acts.
            Assert.Equal("Fatality", SceneName);

            Click(share ? vc.shareButton.gameObject : Named(panel.transform, "CloseButton").gameObject);
            Reach("MainMenu", 5);
        }
        // Only the sharing pass recorded a share, with the file and a text holding the store link.
        NativeShare shared = Assert.Single(NativeShare.Shared);
        Assert.Equal(new[] { file }, shared.Files);
        Assert.Contains("play.google.com", shared.Text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FirstFightHasThreeTeethAndTheTutorialToothFreezesTimeUntilTapped()
    {
        // The new save goes through the tutorial fight.
        FatalityAnimationController fatality = KnockOut(true);
        EngineHost.Step();
        TeethMiniGame game = TeethMiniGame.instance;
        Assert.Equal(3, game.TeethNeeded);
        Assert.Equal(999, game.TotalTeeth);
        Assert.Equal(3, game.UIPanel.childCount);

        // The tutorial tooth slows time below 1 until it is tapped.
        Assert.True(EngineHost.RunUntil(() => Time.timeScale < 1 && Program.Tooth() != null, 5));
        Program.Tap(Program.Tooth());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, game.HitCount);
        Assert.True(game.UIPanel.GetChild(0).GetChild(0).gameObject.activeSelf);
        PlayTeeth(int.MaxValue);
        Assert.True(fatality.IsFatality);

        // The tutorial's finishing move plays but isn't counted.
        Assert.True(ToMainMenu(fatality).move);
        Assert.Equal(0, Saver.GetAchievementScore(AchievementEnum.Fatality));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HotSeatAndSkipToFatalityGoStraightToTheFinishingMove()
    {
        Saver.isFirstTime = false;
        // The left player loses a hot-seat fight: the other player's finishing move plays anyway.
        FatalityAnimationController fatality = KnockOut(false, hotSeat: true);
        EngineHost.Step();
        // No mini-game, yet the finishing move counts as done.
        Assert.False(TeethMiniGame.instance.gameObject.activeInHierarchy);
        Assert.True(fatality.IsFatality);
        Assert.True(ToMainMenu(fatality).move);
        // A hot-seat finishing move adds nothing to the achievement.
        Assert.Equal(0, Saver.GetAchievementScore(AchievementEnum.Fatality));

        fatality = KnockOut(true);
        // Set before the step that starts the scene, so the mini-game is skipped.
        BoxerSpriteInfo.instance.SkipToFatality = true;
        EngineHost.Step();
        Assert.False(TeethMiniGame.instance.gameObject.activeInHierarchy);
        // Right after the finish-him clip, with no idle loop.
        Assert.True(EngineHost.RunUntil(() => fatality.FatalityAnimator.gameObject.activeSelf, 2.5f));
        Assert.True(ToMainMenu(fatality).move);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LostFightsSkipTheMiniGameEndUnfinishedAndGetTheAdEveryOtherTime()
    {
        Saver.isFirstTime = false;
        // The video15 ad is ready and finishes when shown.
        Advertisement.SetReady("video15", ShowResult.Finished);
        for (int fight = 1; fight <= 3; fight++)
        {
            FatalityAnimationController fatality = KnockOut(false);
            EngineHost.Step();
            Assert.False(TeethMiniGame.instance.gameObject.activeInHierarchy);
            Assert.False(ToMainMenu(fatality).move);
            // fight / 2 gives 0, 1, 1: the ad comes after the second loss only.
            Assert.Equal(fight / 2, Advertisement.Shown.Count);
        }
        // The one finished ad adds 1 to AdsWatched.
        Assert.Equal(1, (int)Saver.AdsWatched);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WinAdsComeByTheirCountersWhenReadyAndResetThem()
    {
        Saver.isFirstTime = false;
        // Three wins left by the after-fight Continue (no ad) count in all three counters; the fourth finds no ad ready.
        for (int fight = 1; fight <= 4; fight++)
        {
            ToMainMenu(KnockOut(true));
            // Continue after each of the first three wins leaves without an ad, which the counters
            // record.
            if (fight < 4) Click(MainMenu_manager.instance, "Continue");
        }
        Assert.Empty(Advertisement.Shown);
        // All three after-fight counters stand at 3.
        Assert.Equal(new[] { 3, 3, 3 }, new[] { (int)Saver.AllSkippedAfterFight, (int)Saver.Ads15SkippedAfterFight, (int)Saver.Ads30SkippedAfterFight });

        // 7 for "rewardedVideo" first; then 3 for "video15".
        Saver.Ads30SkippedAfterFight = 7;
        // rewardedVideo is shown first and skipped, video15 next and finished; only that one adds
        // to AdsWatched.
        Advertisement.SetReady("rewardedVideo", ShowResult.Skipped);
        Advertisement.SetReady("video15", ShowResult.Finished);
        ToMainMenu(KnockOut(true));
        ToMainMenu(KnockOut(true));
        Assert.Equal(new[] { "rewardedVideo", "video15" }, Advertisement.Shown);
        // Both counters are back to 0 after their ads.
        Assert.Equal(0, (int)Saver.Ads30SkippedAfterFight);
        Assert.Equal(0, (int)Saver.Ads15SkippedAfterFight);
        Assert.Equal(1, (int)Saver.AdsWatched);
        Assert.Empty(EngineHost.Exceptions);
    }
}
