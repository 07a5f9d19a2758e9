// MainMenu's bonuses: the daily reward (its reward assets, day tiles and buttons), the free chest's
// roulettes, the offers the bonus rotation opens, the after-fight surprise and its buttons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    // Fighters the chests can give (none is owned by a new save) and the chests' coin tiles.
    static readonly int[] ChestFighters = { 8, 15, 21, 27, 34, 40 };
    /// <summary>
    /// Also used to derive each coin tile's weight in the chest roulette as 1000 / reward with
    /// integer division: 50 gives 20, 100 gives 10, 250 gives 4 and 500 gives 2.
    /// </summary>
    static readonly int[] ChestCoins = { 50, 100, 250, 500 };

    /// <summary>
    /// The two roulettes are built first because the daily reward, the free chest and the
    /// after-fight ad button all use rc.
    /// </summary>
    static partial void MenuBonuses(MainMenu_manager menu)
    {
        Transform ui = menu.transform;
        BonusManager bonuses = Find<BonusManager>();
        FreeChest chest = bonuses.fc;
        RouletteController rc = Roulette(ui, "FreeChestRoulette", false), hero = Roulette(ui, "HeroRoulette", true);
        chest.rc = menu.FreeChestRoulette = rc;
        chest.rcHero = hero;
        // With no ShopManager in the scene this is null, and the daily reward's second roulette
        // falls back to the free chest's.
        RouletteController loot = Find<ShopManager>()?.RouletteLootBox;

        SimpleDailyReward daily = Add<SimpleDailyReward>(Go(ui, "DailyReward"));
        bonuses.sdr = daily;
        daily.roulette = new[] { rc, loot ?? rc };
        daily.RewardMenu = Go(daily.transform, "RewardMenu");
        // The reward menu starts hidden; ShowRewardPopUp is what the rotation's first icon calls.
        daily.RewardMenu.SetActive(false);
        Transform popUp = daily.RewardMenu.transform;
        daily.dailyRewardsGroup = Add<GridLayoutGroup>(Go(popUp, "Days"));
        daily.dailyRewardPrefab = Prefab("DayTile", typeof(RectTransform), typeof(SimpleRewardUI));
        FillTree(daily.dailyRewardPrefab.transform);
        daily.Congrats = Go(popUp, "Congrats");
        daily.Congrats.SetActive(false);
        daily.textCongrats = Go(daily.Congrats.transform, "Text", typeof(Text)).GetComponent<Text>();
        daily.rewardButtonsToday = Go(popUp, "Today");
        daily.rewardTodayMoney = Go(daily.rewardButtonsToday.transform, "Money");
        daily.rewardTodayNotMoney = Go(daily.rewardButtonsToday.transform, "NotMoney");
        Button(daily.rewardTodayMoney, "Take", () => daily.GetDailyReward(1));
        // The doubled take passes 2 to GetDailyReward, and only after the rewarded video finishes.
        Button(daily.rewardTodayMoney, "TakeX2", () => Ad(() => daily.GetDailyReward(2)));
        Button(daily.rewardTodayNotMoney, "Take", () => daily.GetDailyReward(1));
        daily.rewardButtonsTomorrow = Go(popUp, "Tomorrow");
        Button(daily.rewardButtonsTomorrow, "Take", () => Ad(daily.GetDailyRewardForTomorrow));
        Button(popUp.gameObject, "Close", daily.Close);
        // Three reward assets are shared by all the day tiles, and each tile differs only by its
        // id.
        SimplyReward money = Reward<SimpleMoneyDaily>(""), fighter = Reward<SimpleHeroDaily>("hero"), box = Reward<SimpleRouletteDaily>("chest");
        daily.Rewards = new List<SimpleDailyReward.RewardStruct>();
        // The list order is the day order. Money days carry the amount as id, the fighter day
        // carries fighter 21, and the two chest days carry 0 and 1.
        foreach ((SimplyReward reward, int id) in new[] { (money, 100), (money, 200), (box, 0), (money, 300), (fighter, 21), (money, 500), (box, 1) })
            daily.Rewards.Add(new SimpleDailyReward.RewardStruct { Reward = reward, id = id });
        // Kept apart from the seven days as its own money entry of 500.
        daily.RewardInf = new SimpleDailyReward.RewardStruct { Reward = money, id = 500 };

        // The rotation's icons: 0 the daily reward, 1 the free chest, 2-5 the offers (starter pack, x2, loot box, ladies pack).
        bonuses.Bonuses[0].bonusAction.AddListener(daily.ShowRewardPopUp);
        bonuses.Bonuses[1].bonusAction.AddListener(() => chest.OpenChest(false));
        string[] offers = { "canvStarterPack", "canvSpec", "canvLootBox", "canvLadiesPack" };
        for (int i = 0; i < offers.Length; i++)
        {
            // The first three offers are read from MainMenu_manager's public fields by name
            // through reflection. The fourth is always built here.
            GameObject offer = i < 3 ? (GameObject)typeof(MainMenu_manager).GetField(offers[i]).GetValue(menu) : null;
            if (offer == null)
            {
                offer = Go(ui, offers[i]);
                offer.SetActive(false);
                // Only the first three names have fields to write back into, so the ladies pack
                // stays local to this method.
                if (i < 3) Set(menu, offers[i], offer);
            }
            // Offer is declared inside the loop, so each lambda captures its own object. Icon i +
            // 2 opens offers[i], for example icon 4 opens the loot box.
            bonuses.Bonuses[i + 2].bonusAction.AddListener(() => offer.SetActive(true));
            Button(offer, "Close", () => offer.SetActive(false));
        }
        // canvLootBox was found or filled by the loop above, so it is already set here.
        if (loot != null) Button(menu.canvLootBox, "Free", loot.FreeLootBox);
        // Every icon in the rotation, the first two included, gets a Tap button that calls
        // InvokeBonus.
        foreach (BonusManager.BonusGroup group in bonuses.Bonuses) Button(group.bonusIcon, "Tap", bonuses.InvokeBonus);

        menu.surprize = Add<NewSurprize>(Go(ui, "NewSurprize"));
        // After a fight: back to the menu without an ad (offers pop up now), or a chest for gold (offers after the roulette).
        GameObject after = Go(ui, "AfterFight");
        Button(after, "Continue", () => { menu.IncAdsCounter(); menu.EnableTitleScreen(); menu.BonusAfterFight(true); });
        menu.PayGoldButton = Button(after, "ChestForGold", () => { menu.BuyBonusChest(); menu.BonusAfterFight(false); }).gameObject;
        // The ad path starts the free chest's roulette itself, while the gold path leaves that to
        // BuyBonusChest.
        menu.WatchADSButton = Button(after, "ChestForAd", () => Ad(() => { rc.RouletteStart(); menu.EnableTitleScreen(); menu.BonusAfterFight(false); })).gameObject;
    }

    // The hero roulette's coins only fill the strip: it gives a fighter while one is left to win.
    static RouletteController Roulette(Transform ui, string name, bool heroes)
    {
        RouletteController rc = Add<RouletteController>(Go(ui, name));
        GameObject panel = Go(rc.transform, "Panel");
        panel.SetActive(false);
        Set(rc, "panel", panel);
        Set(rc, "parent", Go(panel.transform, "Strip", typeof(RectTransform)).transform);
        Set(rc, "counter", Go(panel.transform, "Counter", typeof(Text)).GetComponent<Text>());
        Set(rc, "redBack", Prefab("RouletteTile", typeof(RectTransform), typeof(Image)));
        // Both take buttons call DisableRoulette after GetReward, so the panel closes whichever
        // button is used.
        Set(rc, "button", Button(panel, "Take", () => { rc.GetReward(); rc.DisableRoulette(); }).gameObject);
        Set(rc, "buttonX2", Button(panel, "TakeX2", () => Ad(() => { rc.GetReward(2); rc.DisableRoulette(); })).gameObject);
        var coins = new CoinInfo[ChestCoins.Length];
        for (int i = 0; i < coins.Length; i++)
            coins[i] = new CoinInfo { reward = ChestCoins[i], probability = heroes ? 0 : 1000 / ChestCoins[i], prefab = Prefab("Coins" + ChestCoins[i], typeof(Image)) };
        Set(rc, "coins", coins);
        var avatars = new AvatarInfo[ChestFighters.Length];
        // Each fighter weighs 10 in the hero roulette and 1 in the chest roulette, where the
        // coins' 36 outweigh all six fighters together.
        for (int i = 0; i < avatars.Length; i++) avatars[i] = new AvatarInfo { num = ChestFighters[i], probability = heroes ? 10 : 1 };
        Set(rc, "avatars", avatars);
        return rc;
    }

    /// <summary>
    /// Each call creates a new asset named after its type, with a blank sprite of the same name.
    /// Money passes an empty unit.
    /// </summary>
    static T Reward<T>(string unit) where T : SimplyReward
    {
        T reward = ScriptableObject.CreateInstance<T>();
        reward.name = typeof(T).Name;
        reward.unit = unit;
        reward.sprite = new Sprite { name = typeof(T).Name };
        return reward;
    }

    static Button Button(GameObject parent, string name, UnityAction onClick) => Clickable(parent.transform, name, onClick);

    // A rewarded video first; the action runs only when the video was watched to the end.
    static void Ad(UnityAction then)
    {
        var finished = new UnityEvent();
        finished.AddListener(then);
        // The action is attached to the UnityEvent passed as the fourth argument, which
        // ShowRewardedAd receives as its finished event.
        AdsManager.instance.ShowRewardedAd(null, "rewardedVideo", null, finished);
    }
}
