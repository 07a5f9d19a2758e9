/*
 * Exercises the main menu's bonus area from a reset game. Each test seeds PlayerPrefs keys such as
 * LastDailyClaim and IndexReward, or Saver fields, opens MainMenu, then drives BonusManager's
 * daily reward (sdr) and free chest (fc) by calling their methods or clicking their objects.
 * Reopen and Restart bring the menu back with the saved state kept, so claim times and cooldowns
 * can be checked across a reload. Time checks run on the real clock, so the 4:00 unlock and the
 * nine-hour chest cooldown are compared with DateTime.Now with a few seconds of slack. Every test
 * that runs a scene finishes by requiring EngineHost.Exceptions to be empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Fresh;

// The daily reward, the free chest and its roulette, the bonus rotation and its offers.
public class BonusTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so Fresh.Start resets the game before every one
    /// of them.
    /// </summary>
    public BonusTests() => Fresh.Start();

    static void Reopen()
    {
        // Reloads MainMenu over the current save, then runs half a second of frames so the
        // reloaded scene has read its state before anything is asserted.
        SceneManager.LoadScene("MainMenu");
        EngineHost.Run(0.5f);
    }

    /// <summary>
    /// Formats with the invariant culture whatever the device culture is; a negative argument
    /// back-dates, so Now(-24) is a claim made a day ago.
    /// </summary>
    static string Now(double hours = 0) => Convert.ToString(DateTime.Now.AddHours(hours), CultureInfo.InvariantCulture);

    // The first 4:00 after now (the daily reward unlocks at 4:00 after the claim's day, or the same day before 4:00).
    static DateTime Next4() => DateTime.Now.Date.AddHours(DateTime.Now.Hour < 4 ? 4 : 28);

    /// <summary>
    /// The roulette's child named Panel is active while that roulette is showing, so its activeSelf
    /// tells whether a spin was opened.
    /// </summary>
    static GameObject Panel(RouletteController rc) => Named(rc.transform, "Panel").gameObject;

    static string Tiles(SimpleDailyReward daily)
    {
        // One frame is stepped first so the tiles are filled in; each tile then reads as day and
        // reward text joined by a colon, e.g. "1:200 2:400".
        EngineHost.Step();
        return string.Join(" ", daily.dailyRewardsGroup.transform.Cast<Transform>().Select(t => t.GetComponent<SimpleRewardUI>())
            .Select(t => t.DayText.text + ":" + t.RewardText.text));
    }

    /// <summary>
    /// Indices of the bonuses whose icon is active; the tests expect exactly one, the bonus the
    /// menu's rotation picked.
    /// </summary>
    static int[] Shown(BonusManager bonuses) =>
        Enumerable.Range(0, bonuses.Bonuses.Length).Where(i => bonuses.Bonuses[i].bonusIcon.activeSelf).ToArray();

    [Fact]
    public void DailyMoneyRewardIsPaidAndThenLockedUntilTheNext4am()
    {
        // With the doubling purchase set, coin tiles show twice what the other tests see: 100,
        // 200, 300 and 500 become 200, 400, 600 and 1000.
        Saver.isSpecX2Bought = true;
        Menu();
        BonusManager bonuses = BonusManager.instance;
        SimpleDailyReward daily = bonuses.sdr;
        // On a fresh save bonus 0, the daily reward, is the one shown.
        Assert.Equal(new[] { 0 }, Shown(bonuses));
        Click(bonuses.Bonuses[0].bonusIcon.transform, "Tap");
        Assert.True(daily.RewardMenu.activeSelf);
        Assert.Equal("1:200 2:400 3:Chest 4:600 5:New fighter 6:1000 7:Chest", Tiles(daily));
        Assert.True(daily.rewardTodayMoney.activeSelf);

        // The pay is the tile value times the argument: day 1's 200 times 2 gives 400, while the
        // tests passing 1 get the tile value.
        daily.GetDailyReward(2);
        Assert.Equal(400, (int)Saver.money);
        Assert.True(daily.Congrats.activeSelf);
        Assert.Equal("400", daily.textCongrats.text);
        // The claim moves IndexReward to 1 and stamps LastDailyClaim with the current time,
        // checked to within two seconds.
        Assert.Equal(1, PlayerPrefs.GetInt("IndexReward"));
        Assert.InRange((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("LastDailyClaim"))).TotalSeconds, 0, 2);
        Assert.False(daily.rewardButtonsToday.activeSelf);
        Assert.True(daily.rewardButtonsTomorrow.activeSelf);
        // A second claim on the same day pays nothing.
        daily.GetDailyReward(1);
        Assert.Equal(400, (int)Saver.money);
        EngineHost.Run(2);
        // The timer text parses as a TimeSpan counting down to the next 4:00; the window of -1 to
        // 4 seconds allows for the two seconds just run and for rounding.
        Assert.InRange((Next4() - DateTime.Now - TimeSpan.Parse(daily.RewardTimer.text)).TotalSeconds, -1, 4);

        // Claimed at the last 4:00: locked until the next; claimed a second before it: ready now.
        PlayerPrefs.SetString("LastDailyClaim", Convert.ToString(Next4().AddDays(-1)));
        Reopen();
        Assert.False(BonusManager.instance.sdr.IsReady());
        PlayerPrefs.SetString("LastDailyClaim", Convert.ToString(Next4().AddDays(-1).AddSeconds(-1)));
        Reopen();
        // Ready again, and the daily reward is still the bonus the rotation shows.
        Assert.True(BonusManager.instance.sdr.RewardReady.activeSelf);
        Assert.Equal(new[] { 0 }, Shown(BonusManager.instance));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ReadyFreeChestPaysWhatTheRouletteLandedOn()
    {
        // With the daily reward just claimed and one game played, the rotation moves on to bonus
        // 1, the free chest.
        PlayerPrefs.SetString("LastDailyClaim", Now());
        Saver.GamesCount = 1;
        Menu();
        BonusManager bonuses = BonusManager.instance;
        FreeChest chest = bonuses.fc;
        Assert.Equal(new[] { 1 }, Shown(bonuses));

        // The first chest ever spins the hero roulette, here one with no double-reward button.
        RouletteController hero = chest.rcHero;
        // The field is private, so it is cleared by reflection; GetField needs NonPublic and
        // Instance to find it.
        typeof(RouletteController).GetField("buttonX2", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hero, null);
        Click(bonuses.Bonuses[1].bonusIcon.transform, "Tap");
        // The ordinary chest roulette stays closed; only the hero one spins.
        Assert.False(Panel(chest.rc).activeSelf);
        // The spin has ended once the Take button appears; up to ten seconds are allowed.
        Assert.True(EngineHost.RunUntil(() => Named(hero.transform, "Take").gameObject.activeSelf, 10));
        var strip = (RectTransform)Named(hero.transform, "Strip");
        // The landed tile is the one whose local x cancels the strip's scroll to within one unit;
        // Single fails if none or more than one matches.
        Transform tile = strip.Cast<Transform>().Single(t => Math.Abs(t.localPosition.x + strip.anchoredPosition.x) < 1);
        string sprite = tile.GetComponent<Image>().sprite.name;
        // The fighter number is the sprite name's text after the last "avatar", with any ".png"
        // removed: "avatar12" gives 12.
        int fighter = int.Parse(sprite.Substring(sprite.LastIndexOf("avatar") + 6).Replace(".png", ""));
        // The landed fighter is not owned before Take and is owned after it.
        Assert.False(Saver.SkinIsAvailable(fighter));
        Assert.Equal(LocalizationManager.GetTermTranslation("Characters/char" + fighter), Named(hero.transform, "Counter").GetComponent<Text>().text);

        Click(hero, "Take");
        Assert.True(Saver.SkinIsAvailable(fighter));
        Assert.False(Panel(hero).activeSelf);
        Assert.Equal(1, Saver.GetAchievementScore(AchievementEnum.OpenChests));
        Assert.False(chest.IsReady());
        // A nine-hour cooldown has started: the timer reads 08:59:5x, a few seconds under nine
        // hours.
        Assert.StartsWith("08:59:5", chest.RewardTimer.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RotationShowsTheStarterPackOfferAfterAFightAndSkipsItOnceBought()
    {
        // Both the daily reward and the chest were claimed just now, so neither is shown and the
        // rotation goes to bonus 2.
        PlayerPrefs.SetString("LastDailyClaim", Now());
        PlayerPrefs.SetString("LastFreeChestClaim", Now());
        Saver.GamesCount = 1;
        MainMenu_manager menu = Menu();
        // The starter pack offer pops up on Continue; once closed it stays closed on the next
        // Continue.
        Click(menu, "Continue");
        Assert.Equal(new[] { 2 }, Shown(BonusManager.instance));
        Assert.True(menu.canvStarterPack.activeSelf);
        Click(menu.canvStarterPack.transform, "Close");
        Click(menu, "Continue");
        Assert.False(menu.canvStarterPack.activeSelf);

        // Once the pack is bought and a fight won, the rotation goes to bonus 3 and shows the
        // canvSpec offer instead.
        Saver.isStartBought = true;
        Saver.winFailStatus = WinFailStatus.Win;
        Reopen();
        menu = MainMenu_manager.instance;
        Click(menu, "Continue");
        Assert.Equal(new[] { 3 }, Shown(BonusManager.instance));
        Assert.True(menu.canvSpec.activeSelf);
        Assert.False(menu.canvStarterPack.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Minimal IWeighted for the picker; probability defaults to 0.
    /// </summary>
    class Weighted : IWeighted
    {
        public int probability { get; set; }
    }

    [Fact]
    public void WeightedPickFollowsTheWeightsAndAnEmptyListGivesNothing()
    {
        Weighted never = new Weighted(), often = new Weighted { probability = 3 }, rare = new Weighted { probability = 1 };
        var picks = new List<Weighted>();
        // A fixed seed makes the 4000 draws the same on every run.
        UnityEngine.Random.InitState(7);
        for (int i = 0; i < 4000; i++) picks.Add(WeightedRandomization.Choose(new List<Weighted> { never, often, rare }));
        Assert.DoesNotContain(never, picks);
        // Weights 0, 3 and 1 give often three chances in four: 3000 of 4000 expected, with 150
        // either way allowed.
        Assert.InRange(picks.Count(p => p == often), 2850, 3150);
        Assert.Null(WeightedRandomization.Choose(new List<Weighted>()));
        // When every weight is 0 the first item comes back.
        Assert.Same(never, WeightedRandomization.Choose(new List<Weighted> { never, new Weighted() }));
    }

    [Fact]
    public void EarlyClaimPaysTomorrowsChestOnceAndItsTileShowsTheStandIn()
    {
        // Two days are claimed, so the next claim is day 3, the chest.
        PlayerPrefs.SetInt("IndexReward", 2);
        PlayerPrefs.SetString("LastDailyClaim", Now());
        Menu();
        SimpleDailyReward daily = BonusManager.instance.sdr;
        daily.ShowRewardPopUp();
        Assert.True(daily.rewardButtonsTomorrow.activeSelf);
        // Taking tomorrow's chest early opens roulette[0] and closes the reward menu.
        daily.GetDailyRewardForTomorrow();
        RouletteController chest = daily.roulette[0];
        Assert.True(Panel(chest).activeSelf);
        Assert.False(daily.RewardMenu.activeSelf);
        Assert.True(EngineHost.RunUntil(() => Named(chest.transform, "Take").gameObject.activeSelf, 10));
        Click(chest, "Take");

        daily.ShowRewardPopUp();
        // Day 3's tile now shows 300 instead of Chest, the amount paid on the day itself.
        Assert.Equal("1:100 2:200 3:300 4:300 5:New fighter 6:500 7:Chest", Tiles(daily));
        Assert.False(daily.rewardButtonsTomorrow.activeSelf);
        // The early claim can't be made twice: the wait buttons show and a second call opens no
        // roulette.
        Assert.True(daily.waitButtons.activeSelf);
        daily.GetDailyRewardForTomorrow();
        Assert.False(Panel(chest).activeSelf);

        // The next day the tile's stand-in is what is paid.
        PlayerPrefs.SetString("LastDailyClaim", Now(-24));
        Restart();
        daily = BonusManager.instance.sdr;
        daily.ShowRewardPopUp();
        Assert.Equal("1:100 2:200 3:300 4:300 5:New fighter 6:500 7:Chest", Tiles(daily));
        int before = Saver.money;
        // Claiming with argument 1 pays the 300 once, clears isTookForTomorrow and moves
        // IndexReward to 3.
        daily.GetDailyReward(1);
        Assert.Equal(before + 300, (int)Saver.money);
        Assert.False(Saver.isTookForTomorrow);
        Assert.Equal(3, PlayerPrefs.GetInt("IndexReward"));

        // The player changes the device's date format: the claim still reads as today's.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Restart();
        Assert.False(BonusManager.instance.sdr.IsReady());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OnTheFirstDayTheStandInIsTheLastDaysReward()
    {
        Saver.MakeAvailable(21, false);
        Menu();
        SimpleDailyReward daily = BonusManager.instance.sdr;
        // Day 1 is the fighter the player owns and day 7 pays 100 coins: day 1 shows 200 coins.
        SimpleDailyReward.RewardStruct chest = daily.Rewards[6];
        // The list is edited in place; chest keeps the old day-7 entry so it can become day 1
        // below.
        daily.Rewards[6] = daily.Rewards[0];
        daily.Rewards[0] = daily.Rewards[4];
        daily.ShowRewardPopUp();
        Assert.StartsWith("1:200 ", Tiles(daily));

        // Day 1 is a chest taken early: the same stand-in shows, also once the panel is rebuilt.
        daily.Rewards[0] = chest;
        PlayerPrefs.SetString("LastDailyClaim", Now());
        daily.ShowRewardPopUp();
        daily.GetDailyRewardForTomorrow();
        // Day 1's early chest opens roulette[1], where day 3's in the test above opened
        // roulette[0].
        Assert.True(Panel(daily.roulette[1]).activeSelf);
        Assert.StartsWith("1:200 ", Tiles(daily));
        daily.ShowRewardPopUp();
        Assert.StartsWith("1:200 ", Tiles(daily));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PastTheListTheRepeatingRewardGrowsBy50ADay()
    {
        // Eight days are claimed; past the fixed list day 8 pays 550 and each day adds 50, so the
        // claim pays day 9's 600 and moves the index to 9.
        PlayerPrefs.SetInt("IndexReward", 8);
        Menu();
        SimpleDailyReward daily = BonusManager.instance.sdr;
        daily.ShowRewardPopUp();
        Assert.Equal("8:550 9:600 10:650 11:700 12:750 13:800 14:850", Tiles(daily));
        daily.GetDailyReward(1);
        Assert.Equal(600, (int)Saver.money);
        Assert.Equal("600", daily.textCongrats.text);
        Assert.Equal(9, PlayerPrefs.GetInt("IndexReward"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ChestCooldownIsKeptAcrossARestartAndALocaleChangeAndRunsOnInTheBackground()
    {
        // With the hero roulette already taken, the chest opens the ordinary roulette rc.
        Saver.isTookRouletteHero = true;
        Menu();
        FreeChest chest = BonusManager.instance.fc;
        chest.OpenChest(false);
        Assert.True(Panel(chest.rc).activeSelf);

        // The player changes the device's date format before the next start.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Restart();
        chest = BonusManager.instance.fc;
        // After the restart under the new culture the claim still reads as seconds old: not ready,
        // 08:59:5x left, and opening does nothing.
        Assert.False(chest.IsReady());
        Assert.StartsWith("08:59:5", chest.RewardTimer.text);
        chest.OpenChest(false);
        Assert.False(Panel(chest.rc).activeSelf);

        // Back-dates the claim to nine hours less three seconds; 3 / 3600.0 is three seconds in
        // hours, whereas 3 / 3600 would be integer division giving 0.
        PlayerPrefs.SetString("LastFreeChestClaim", Now(-9 + 3 / 3600.0));
        Restart();
        chest = BonusManager.instance.fc;
        Assert.False(chest.IsReady());
        // The game waits in the background: the clock runs on with no frames.
        Thread.Sleep(3000);
        // After the sleep, one second of frames lets the chest see that the cooldown is over.
        EngineHost.Run(1);
        Assert.True(chest.IsReady());
        Assert.True(chest.RewardReady.activeSelf);
        chest.OpenChest(false);
        Assert.True(Panel(chest.rc).activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
