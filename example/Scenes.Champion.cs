// The championship's scene parts: the "Champion" scene (cup choice and ladder) and MainMenu's
// championship panels (leave-or-continue, the panel after a fight, the cup's congratulations).
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The three arrays are indexed by cup, 0 to 3. For example, cup 2 costs 1500 and pays 5000
    /// plus fighter 27, and a hero entry of 0 means no fighter.
    /// </summary>
    static readonly int[] CupPrices = { 0, 500, 1500, 3000 };
    static readonly int[] CupMoney = { 1000, 2500, 5000, 10000 };
    static readonly int[] CupHeroes = { 0, 14, 27, 40 };

    // Each cup's ladder; -1 and the player's own fighter are replaced by a random opponent.
    static int[][] CupSets() => new[]
    {
        new[] { 2, 1, 3 },
        new[] { 4, -1, 1 },
        new[] { 7, 8, -1, 1, 10 },
        new[] { 11, -1, 13, -1, 1, 15 },
    };

    static partial void Champion()
    {
        Add<MoneyController>(Root("MoneyController"));

        ChampionController ladder = Add<ChampionController>(Root("ChampionController"));
        // Ladder movement uses InOutQuad easing with 0.33 per point.
        Set(ladder, "curve", Ease.InOutQuad);
        Set(ladder, "timePerPoint", 0.33f);
        ladder.spacing = 20;
        var sets = new List<ChampionSets>();
        // CupSets builds new arrays on each call, so the ladder's sets are not shared with any
        // other caller.
        foreach (int[] set in CupSets()) sets.Add(new ChampionSets { set = set });
        ladder.championSets = sets.ToArray();
        GameObject panel = Go(ladder.transform, "LadderPanel");
        panel.SetActive(false);
        Set(ladder, "panel", panel);
        Set(ladder, "parent", Go(panel.transform, "Content", typeof(RectTransform)).transform);
        Set(ladder, "currentName", Add<Text>(Go(panel.transform, "CurrentName")));
        Set(ladder, "currentImage", Add<Image>(Go(panel.transform, "CurrentImage")));
        GameObject point = Prefab("Point", typeof(RectTransform), typeof(ChampionPointGenerator));
        FillTree(point.transform);
        // The red X is hidden on the prefab itself, so every point made from it starts without the
        // mark.
        point.GetComponent<ChampionPointGenerator>().redX.SetActive(false);
        Set(ladder, "poinPrefab", point);

        ChampionCupSelector selector = Add<ChampionCupSelector>(Root("ChampionCupSelector"));
        Transform t = selector.transform;
        selector.CupsPanel = Go(t, "CupsPanel");
        Set(selector, "panel", selector.CupsPanel);
        // Cloned so the selector gets its own array rather than the static one.
        Set(selector, "prices", (int[])CupPrices.Clone());
        RectTransform row = (RectTransform)Go(selector.CupsPanel.transform, "Cups", typeof(RectTransform)).transform;
        row.sizeDelta = new Vector2(900, 600);
        Set(selector, "parent", row);
        var cups = new RectTransform[4];
        for (int i = 0; i < cups.Length; i++) cups[i] = (RectTransform)Go(row, "Cup" + (i + 1), typeof(RectTransform), typeof(Image)).transform;
        Set(selector, "cups", cups);
        GameObject fight = Go(selector.CupsPanel.transform, "buttleButton", typeof(Button));
        Set(selector, "buttleButton", fight);
        Set(selector, "buttleFreeText", Add<Text>(Go(fight.transform, "Free")));
        Set(selector, "buttleBuyText", Add<Text>(Go(fight.transform, "Price")));
        foreach (string hand in new[] { "leftHand", "rightHand" })
        {
            RectTransform h = (RectTransform)Go(t, hand, typeof(RectTransform)).transform;
            // The hands start 1200 units off to the left and right of centre.
            h.anchoredPosition = new Vector2(hand == "leftHand" ? -1200 : 1200, 0);
            Set(selector, hand, h);
        }
        selector.PrizeHero = Go(selector.CupsPanel.transform, "PrizeHero");
        selector.CharName = Add<Text>(Go(selector.PrizeHero.transform, "CharName"));
        selector.HeroImage = Add<Image>(Go(selector.PrizeHero.transform, "HeroImage"));
        selector.MoneyImageGO = new GameObject[4];
        for (int i = 0; i < 4; i++) selector.MoneyImageGO[i] = Go(selector.CupsPanel.transform, "Coins" + i, typeof(Image));
        selector.prizes = new List<ChampPrize>();
        for (int i = 0; i < 4; i++)
            selector.prizes.Add(new ChampPrize { money = CupMoney[i], hasHero = CupHeroes[i] != 0, HeroSkin = CupHeroes[i], MoneySpriteIndex = i });
    }

    static partial void MenuChampion(MainMenu_manager menu)
    {
        // The menu gets its own copies of the prize arrays, in the same cup order as the
        // selector's prizes.
        Set(menu, "championRewardsMoney", (int[])CupMoney.Clone());
        Set(menu, "championRewardsSkins", (int[])CupHeroes.Clone());
        // The popup component is added to the panel object already in the menu's field.
        Add<ContinueChampPopup>((GameObject)Get(menu, "championExitPanel"));
        // The panel after a championship fight is part of the win/fail screen; the reward button waits for the last fight.
        Transform after = ((GameObject)Get(menu, "championPanel")).transform;
        // With worldPositionStays false, the panel keeps its local layout under the win/fail
        // panel.
        after.SetParent(menu.winFailePanel.transform, false);
        foreach (string button in new[] { "championNextButton", "championSkipButton" })
            Set(menu, button, Go(after, button, typeof(Button)));
        GameObject reward = Clickable(after, "championRewardButton", menu.ChampionGetReward).gameObject;
        // Hidden until the last fight, as the comment above notes, and stored in the menu's field
        // by name.
        reward.SetActive(false);
        Set(menu, "championRewardButton", reward);

        CongratsChamp congrats = Add<CongratsChamp>(Go(menu.transform, "CongratsChamp"));
        congrats.gameObject.SetActive(false);
        congrats.cups = new GameObject[4];
        congrats.coins = new GameObject[4];
        // Cups are named Cup1 to Cup4 and coins Coins0 to Coins3, and all start hidden.
        for (int i = 0; i < 4; i++)
        {
            (congrats.cups[i] = Go(congrats.transform, "Cup" + (i + 1), typeof(Image))).SetActive(false);
            (congrats.coins[i] = Go(congrats.transform, "Coins" + i, typeof(Image))).SetActive(false);
        }
        menu.champCongrats = congrats;
    }

    /// <summary>
    /// Reads a public or private instance field by name. A name with no matching field makes
    /// GetField return null, and the call then throws.
    /// </summary>
    static object Get(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
}
