using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

public class BonusTests
{
    readonly ITestOutputHelper o;
    public BonusTests(ITestOutputHelper o) { this.o = o; Fresh.Start(); }

    static void Menu()
    {
        Saver.isFirstTime = false;
        Scenes.Install();
        Scenes.Start();
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 3));
        EngineHost.Run(0.5f);
    }

    static System.Collections.Generic.IEnumerable<SimpleRewardUI> Tiles(SimpleDailyReward d)
    {
        foreach (Transform t in d.dailyRewardsGroup.transform) yield return t.GetComponent<SimpleRewardUI>();
    }

    static Transform Child(Component c, string name)
    {
        foreach (Transform t in c.transform) { if (t.name == name) return t; Transform f = Child(t, name); if (f != null) return f; }
        return null;
    }

    [Fact]
    public void Explore()
    {
        Menu();
        var bm = BonusManager.instance;
        o.WriteLine("active " + bm.activeIndex + " icons " + string.Join(",", bm.Bonuses.Select(b => (b.bonusIcon.activeSelf ? "1" : "0") + (b.bonusBlocked ? "b" : ""))));
        var d = bm.sdr;
        bm.InvokeBonus();
        o.WriteLine("menu " + d.RewardMenu.activeSelf + " tiles " + string.Join(" | ", Tiles(d).Select(t => t.DayText.text + ":" + t.RewardText.text + ":" + t.state)));
        o.WriteLine("right " + d.textReward.text + " today " + d.rewardButtonsToday.activeSelf + " tomorrow " + d.rewardButtonsTomorrow.activeSelf + " wait " + d.waitButtons.activeSelf);
        d.GetDailyReward(1); EngineHost.Step();
        o.WriteLine("money " + (int)Saver.money + " congrats " + d.Congrats.activeSelf + " " + d.textCongrats.text + " claim " + PlayerPrefs.GetString("LastDailyClaim") + " idx " + PlayerPrefs.GetInt("IndexReward"));
        o.WriteLine("right " + d.textReward.text + " today " + d.rewardButtonsToday.activeSelf + " tomorrow " + d.rewardButtonsTomorrow.activeSelf + " wait " + d.waitButtons.activeSelf);
        EngineHost.Run(2.5f);
        o.WriteLine("timer " + d.RewardTimer.text + " " + d.RewardTimer.gameObject.activeSelf + " ready " + d.RewardReady.activeSelf);
        d.GetDailyRewardForTomorrow(); EngineHost.Step();
        o.WriteLine("money " + (int)Saver.money + " tiles " + string.Join(" | ", Tiles(d).Select(t => t.DayText.text + ":" + t.RewardText.text + ":" + t.state)));
        var fc = bm.fc;
        fc.OpenChest(false);
        var hero = fc.rcHero;
        EngineHost.Run(6);
        var strip = (RectTransform)Child(hero, "Strip");
        o.WriteLine("strip at " + strip.anchoredPosition.x + " children " + strip.childCount);
        foreach (Transform t in strip) if (Math.Abs(t.localPosition.x + strip.anchoredPosition.x) < 1) o.WriteLine("centre " + t.name + " " + t.GetComponent<UnityEngine.UI.Image>().sprite?.name + " " + (t.childCount > 0 ? t.GetChild(0).name : ""));
        var counter = Child(hero, "Counter").GetComponent<UnityEngine.UI.Text>();
        o.WriteLine("counter " + counter.text + " " + counter.gameObject.activeSelf);
        Child(hero, "Take").GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        o.WriteLine("money " + (int)Saver.money + " skins " + string.Join(",", new[]{8,15,21,27,34,40}.Where(n => Saver.SkinIsAvailable(n))));
        EngineHost.Run(1);
        o.WriteLine("chest timer " + fc.RewardTimer.text + " ready " + fc.IsReady());
        foreach (var e in EngineHost.Exceptions) o.WriteLine("EXC " + e);
    }

    [Fact]
    public void Explore2()
    {
        PlayerPrefs.SetInt("IndexReward", 8);
        Menu();
        var bm = BonusManager.instance;
        var d = bm.sdr;
        d.ShowRewardPopUp(); EngineHost.Step();
        o.WriteLine("tiles " + string.Join(" | ", Tiles(d).Select(t => t.DayText.text + ":" + t.RewardText.text + ":" + t.state)));
        d.GetDailyReward(1); EngineHost.Step();
        o.WriteLine("money " + (int)Saver.money + " idx " + PlayerPrefs.GetInt("IndexReward") + " " + d.textReward.text);
        foreach (var e in EngineHost.Exceptions) o.WriteLine("EXC " + e.GetType() + e.Message + e.StackTrace.Split('\n')[0]);
        EngineHost.Exceptions.Clear();
        Saver.GamesCount = 3; Saver.BonusToShow = 2;
        PlayerPrefs.SetString("LastFreeChestClaim", Convert.ToString(DateTime.Now));
        SceneManager.LoadScene("MainMenu"); EngineHost.Run(0.5f);
        bm = BonusManager.instance;
        o.WriteLine("active " + bm.activeIndex + " icons " + string.Join(",", bm.Bonuses.Select(b => (b.bonusIcon.activeSelf ? "1" : "0") + (b.bonusBlocked ? "b" : ""))));
        var menu = MainMenu_manager.instance;
        o.WriteLine("starter " + menu.canvStarterPack.activeSelf);
        menu.BonusAfterFight(true);
        o.WriteLine("active " + bm.activeIndex + " bts " + (int)Saver.BonusToShow + " starter " + menu.canvStarterPack.activeSelf + " spec " + menu.canvSpec.activeSelf+ " popshown " + Saver.isPopUpShowed);
        Saver.isStartBought = true; Saver.BonusToShow = 2;
        SceneManager.LoadScene("MainMenu"); EngineHost.Run(0.5f);
        bm = BonusManager.instance;
        o.WriteLine("active " + bm.activeIndex + " bts " + (int)Saver.BonusToShow + " icons " + string.Join(",", bm.Bonuses.Select(b => (b.bonusIcon.activeSelf ? "1" : "0") + (b.bonusBlocked ? "b" : ""))));
        Saver.money = 700; Saver.isPopUpShowed = false;
        menu = MainMenu_manager.instance;
        menu.BuyBonusChest(); menu.BonusAfterFight(false);
        EngineHost.Run(6);
        o.WriteLine("money " + (int)Saver.money + " spec " + menu.canvSpec.activeSelf);
        var rc = bm.fc.rc;
        Child(rc, "Take").GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        o.WriteLine("money " + (int)Saver.money + " counter " + Child(rc, "Counter").GetComponent<UnityEngine.UI.Text>().text + " spec " + menu.canvSpec.activeSelf + " active " + bm.activeIndex);
        foreach (var e in EngineHost.Exceptions) o.WriteLine("EXC " + e.GetType() + e.Message + e.StackTrace.Split('\n')[0]);
    }

    [Fact]
    public void Explore3()
    {
        Menu();
        var menu = MainMenu_manager.instance;
        var loot = Scenes.Find<ShopManager>().RouletteLootBox;
        Saver.isTookRouletteHero = true;
        UnityEngine.Advertisements.Advertisement.SetReady("rewardedVideo", UnityEngine.Advertisements.ShowResult.Finished);
        var fc = BonusManager.instance.fc;
        Child(BonusManager.instance.Bonuses[0].bonusIcon, "Tap").GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        o.WriteLine("daily popup " + BonusManager.instance.sdr.RewardMenu.activeSelf);
        fc.OpenChest(false);
        EngineHost.Run(6);
        var rc = fc.rc;
        o.WriteLine("counter " + Child(rc, "Counter").GetComponent<UnityEngine.UI.Text>().text + " x2 " + Child(rc, "TakeX2").gameObject.activeSelf + " money " + (int)Saver.money+ " ads " + Saver.isAdsEnabled);
        Child(rc, "TakeX2").GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        o.WriteLine("money " + (int)Saver.money + " panel " + Child(rc, "Panel").gameObject.activeSelf);
        loot.FreeLootBox();
        o.WriteLine("loot " + Child(loot, "Panel").gameObject.activeSelf + " took " + Saver.isTookLootBoxFree);
        loot.DisableRoulette(); loot.FreeLootBox();
        o.WriteLine("loot " + Child(loot, "Panel").gameObject.activeSelf);
        UnityEngine.Advertisements.Advertisement.ClearReady();
        foreach (var e in EngineHost.Exceptions) o.WriteLine("EXC " + e.GetType() + e.Message + e.StackTrace.Split('\n')[0]);
    }
}
