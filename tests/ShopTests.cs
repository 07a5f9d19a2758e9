/*
 * Tests fighter picking and the shop's purchases against StoreStandIn: prices put into
 * StoreStandIn.Prices before Menu() are what the store reports, PayNextPurchase decides whether
 * the next purchase is paid, NextReceipt sets its receipt, and Results collects each processing
 * result. Picker opens CharacterSelection in computer or hot-seat mode, Avatar reads the
 * SelectorAvatar in one slot of the scroll row, Drag scrolls the row with pointer events and lets
 * it snap, and Shown lists which of the picker's Buttons are active.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Fresh;

// Picking and unlocking fighters (CharacterSelection), the shop and in-app purchases.
public class ShopTests
{
    public ShopTests() => Fresh.Start();

    static CharacterSelection Picker(bool hotSeat = false)
    {
        // Either mode gets a second of engine time before CharacterSelection.instance is read.
        if (hotSeat) MainMenu_manager.instance.ChoiceHotSeat();
        else MainMenu_manager.instance.ChoicePCMode();
        EngineHost.Run(1);
        return CharacterSelection.instance;
    }

    /// <summary>
    /// The slot is the child index in the row, which follows sort order and not fighter number:
    /// slot 1 can hold fighter 11.
    /// </summary>
    static SelectorAvatar Avatar(int slot) => CharacterSelection.instance.GetComponent<ScrollRect>().content.GetChild(slot).GetComponent<SelectorAvatar>();

    /// <summary>
    /// Depth first: a transform's own components, then each child's in order.
    /// </summary>
    static System.Collections.Generic.IEnumerable<T> All<T>(Transform t) =>
        t.GetComponents<T>().Concat(Enumerable.Range(0, t.childCount).SelectMany(i => All<T>(t.GetChild(i))));

    /// <summary>
    /// The result lists indices, so "10" is the single button at index 10 and "" means none is
    /// active.
    /// </summary>
    static string Shown(CharacterSelection picker) =>
        string.Join(",", Enumerable.Range(0, picker.Buttons.Count).Where(i => picker.Buttons[i].activeSelf));

    // The player drags the row by a number of avatars, holds still, lets go, and it snaps.
    static void Drag(int slots)
    {
        GameObject picker = CharacterSelection.instance.gameObject;
        var data = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(picker, data, ExecuteEvents.beginDragHandler);
        for (int i = 0; i < 10; i++)
        {
            // Ten frames of -0.2 × slots each: Drag(9) moves the pointer 18 to the left in all.
            data.delta = new Vector2(-0.2f * slots, 0);
            ExecuteEvents.Execute(picker, data, ExecuteEvents.dragHandler);
            EngineHost.Step();
        }
        // A last zero-delta drag is the player holding still before letting go.
        data.delta = Vector2.zero;
        ExecuteEvents.Execute(picker, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(picker, data, ExecuteEvents.endDragHandler);
        EngineHost.Run(1);
    }

    [Fact]
    public void UnlockingAGoldPricedFighterTakesTheGoldAndMovesItBehindTheUnlockedOnes()
    {
        // The store price sets what the real-money price text shows for fighter 11.
        StoreStandIn.Prices["hero11"] = 1.99m;
        Saver.AddMoney(3000);
        Menu();
        CharacterSelection picker = Picker();
        // Before any drag, on fighter 1, only button 0 shows.
        Assert.Equal("0", Shown(picker));

        // Dragged to fighter 10, then a tap on the avatar two places on moves one step: fighter 11.
        Drag(9);
        Avatar(12).GetComponentInChildren<SendSiblingIndexToCharSelector>().SendIndex();
        EngineHost.Run(1);
        // closestAvatarInt is the slot, 10 here, since only fighter 1 is unlocked and the rest
        // follow in order.
        Assert.Equal(10, picker.closestAvatarInt);
        Assert.Equal(LocalizationManager.GetTermTranslation("Characters/char11"), picker.CharName.text);
        Assert.Equal(11, (int)Saver.baseSkinNum);
        Assert.Contains(All<MeshRenderer>(MenuBoxerSkin.instance.transform), r => r.material.name.Contains("boxer11/"));
        // A locked fighter shows buttons 1 and 2, its gold price 3500 and its store price.
        Assert.Equal("1,2", Shown(picker));
        Assert.Equal("3500", picker.CreditsPriceText.text);
        Assert.Equal("$1.99", picker.RealPriceText.text);

        // 3000 gold isn't enough: nothing happens.
        picker.UnlockSkin();
        Assert.False(Saver.SkinIsAvailable(11));
        Assert.Equal(3000, (int)Saver.money);

        Saver.AddMoney(2000);
        picker.UnlockSkin();
        // 3500 taken; the Collector achievement's first level pays 50.
        Assert.Equal(5000 - 3500 + 50, (int)Saver.money);
        Assert.True(Saver.SkinIsAvailable(11));
        // Fighter 11 moves to sort position 1, right after fighter 1, pushing fighter 2 to slot 2.
        Assert.Equal(11, Saver.GetSkinInSortPosition(1));
        Assert.Equal(11, Avatar(1).skinNo);
        Assert.Equal(2, Avatar(2).skinNo);
        Assert.True(Avatar(1).PurchasedImage.gameObject.activeSelf);
        Assert.Same(picker.BackDrops[0], Avatar(1).BackPlate.sprite);
        Assert.True(MainMenu_manager.instance.PopupBoxerSkin.activeSelf);
        Assert.Equal("0", Shown(picker));
        EngineHost.Run(1);
        // The row follows the moved fighter and snaps to slot 1, centred to within one decimal.
        Assert.Equal(1, picker.closestAvatarInt);
        Assert.Equal(picker.CenterPoint.position.x, Avatar(1).transform.position.x, 1);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PaidStarterPackThroughTheShopGrantsFightersGoldAndNoAds()
    {
        StoreStandIn.Prices["specialpack"] = 4.99m;
        Menu();
        ShopManager shop = ShopManager.instance;
        shop.ShopEnable();
        // The shop's specialpack label and the cached starter pack price both carry the store's
        // $4.99.
        Assert.Equal("$4.99", All<ItemPriceText>(shop.ShopCanvas.transform).Single(p => p.prodictID == "specialpack").GetComponent<Text>().text);
        Assert.Equal("$4.99", CachedPrices.StarterPackPrice);
        Assert.True(shop.StarterPackBuyButton.activeSelf);
        Assert.False(shop.StarterPackClosed.activeSelf);
        Assert.True(shop.noADsButton.activeSelf);

        StoreStandIn.PayNextPurchase = true;
        shop.StartBuyStarterPack();
        // One paid purchase leaves one Complete result.
        Assert.Equal(new[] { PurchaseProcessingResult.Complete }, StoreStandIn.Results);
        Assert.True(new[] { 8, 15, 34 }.All(Saver.SkinIsAvailable));
        // Fighter 1 plus 8, 15 and 34 makes 4 unlocked.
        Assert.Equal(4, (int)Saver.unlockedSkinsCount);
        // 3000 gold, and the Collector achievement's levels 1 and 3 (50 and 100).
        Assert.Equal(3000 + 50 + 100, (int)Saver.money);
        // The pack also turns ads off and hides the no-ads button.
        Assert.False(Saver.isAdsEnabled);
        Assert.False(shop.noADsButton.activeSelf);
        Assert.True(shop.GotSarterPack.activeSelf);
        Assert.False(shop.StarterPackBuyButton.activeSelf);
        Assert.True(shop.StarterPackClosed.activeSelf);

        // Bought once: the store isn't asked again.
        StoreStandIn.PayNextPurchase = true;
        shop.StartBuyStarterPack();
        // Still one result: the second buy never reached the store.
        Assert.Single(StoreStandIn.Results);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PurchasesTheStoreDoesNotPayOrWithAnUnreadableReceiptGrantNothing()
    {
        Menu();
        ShopManager shop = ShopManager.instance;
        CharacterSelection picker = Picker();
        Drag(1);
        // Every buy path, with the picker's BuySkin for the fighter the drag landed on.
        System.Action[] buys = { shop.StartBuyNoAds, shop.StartBuyStarterPack, shop.StartBuySpecX2, shop.StartBuyLadies,
            shop.StartBuyAllChars, () => shop.StartBuyGold(15000), shop.StartBuyLootbox, picker.BuySkin };
        foreach (System.Action buy in buys) buy();
        // Fresh.Start left the store paying nothing, so no buy reports a result.
        Assert.Empty(StoreStandIn.Results);

        foreach (System.Action buy in buys)
        {
            StoreStandIn.PayNextPurchase = true;
            // Each paid purchase now carries a receipt whose payload can't be read.
            StoreStandIn.NextReceipt = "{\"Store\":\"GooglePlay\",\"Payload\":\"forged\"}";
            buy();
        }
        // The store completes each of the 8 purchases, yet the checks below find nothing granted.
        Assert.Equal(buys.Length, StoreStandIn.Results.Count(r => r == PurchaseProcessingResult.Complete));

        Assert.Equal(0, (int)Saver.money);
        Assert.Equal(1, (int)Saver.unlockedSkinsCount);
        Assert.False(Saver.SkinIsAvailable(2));
        Assert.True(Saver.isAdsEnabled);
        Assert.False(Saver.isStartBought || Saver.isSpecX2Bought || Saver.isLadiesBought || Saver.isAllCharsBought);
        Assert.False(shop.RouletteLootBox.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(MainMenu_manager.instance.PopupBoxerSkin.activeSelf);

        // The rotation's loot box offer, free once: Take pays the drawn tile and closes the panel.
        RouletteController box = shop.RouletteLootBox;
        MainMenu_manager.instance.canvLootBox.SetActive(true);
        Click(MainMenu_manager.instance.canvLootBox.transform, "Free");
        // The roulette runs up to 10 s before its TakeButton shows.
        Assert.True(EngineHost.RunUntil(() => Named(box.transform, "TakeButton").gameObject.activeInHierarchy, 10));
        Click(box, "TakeButton");
        Assert.False(box.transform.GetChild(0).gameObject.activeSelf);
        // The drawn tile is gold or a fighter, so one of them grows, and the chest counts once for
        // OpenChests.
        Assert.True(Saver.money > 0 || Saver.unlockedSkinsCount > 1);
        Assert.Equal(1, Saver.GetAchievementScore(AchievementEnum.OpenChests));
    }

    [Fact]
    public void HeroPricesComeFromTheStoreAndAreCachedByTier()
    {
        // One sample hero per tier, and one other hero per tier priced a dollar more.
        decimal[] tiers = { 1.99m, 2.99m, 4.99m, 9.99m };
        string[] samples = { "hero2", "hero21", "hero46", "hero31" }, others = { "hero6", "hero36", "hero7", "hero50" };
        for (int i = 0; i < 4; i++)
        {
            StoreStandIn.Prices[samples[i]] = tiers[i];
            StoreStandIn.Prices[others[i]] = tiers[i] + 1;
        }
        Menu();
        string[] Cached() => new[] { CachedPrices.HeroTier1Price, CachedPrices.HeroTier2Price, CachedPrices.HeroTier3Price, CachedPrices.HeroTier4Price };
        // Starting the menu caches the sample heroes' prices, one per tier.
        Assert.Equal(new[] { "$1.99", "$2.99", "$4.99", "$9.99" }, Cached());

        // Asking for another hero's price overwrites its tier's cache, so each tier now holds the
        // price a dollar higher.
        Assert.Equal(new[] { "$2.99", "$3.99", "$5.99", "$10.99" }, others.Select(Purchase.instance.GetProductPrice));
        Assert.Equal(new[] { "$2.99", "$3.99", "$5.99", "$10.99" }, Cached());
        // Fighter 1 is free, 51 and 52 come with the ladies pack, 33 to 35 and 44, 45 aren't sold alone.
        foreach (int hero in new[] { 1, 33, 35, 44, 51 }) Assert.Equal("", Purchase.instance.GetProductPrice("hero" + hero));
    }

    [Fact]
    public void HotSeatPlayerTwoCannotPickPlayerOnesFighter()
    {
        // Fighter 5 unlocked sorts right after fighter 1.
        Saver.MakeAvailable(5, false);
        Menu();
        CharacterSelection picker = Picker(true);
        Assert.Equal("10", Shown(picker));
        // Player one takes fighter 1, marked with Player1, and no button shows on the picked
        // fighter.
        picker.SelectFirstPlayer();
        Assert.Equal(1, (int)Saver.LeftPlayerSkin);
        Assert.True(Avatar(0).Player1.gameObject.activeSelf);
        Assert.Equal("", Shown(picker));

        Drag(1);
        // On fighter 5 button 11 shows instead of 10.
        Assert.Equal("11", Shown(picker));
        picker.SelectSecondPlayer();
        Assert.Equal(5, (int)Saver.RightPlayerSkin);
        Assert.Equal("0", Shown(picker));

        // Back to the title and in again: both picks start over.
        MainMenu_manager.instance.EnableTitleScreen();
        picker = Picker(true);
        // Neither pick marker remains and button 10 shows again.
        Assert.False(Avatar(0).Player1.gameObject.activeSelf || Avatar(1).Player2.gameObject.activeSelf);
        Assert.Equal("10", Shown(picker));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void NewSignShowsOnlyOnAvailableFighters()
    {
        Saver.MakeAvailable(5, false);
        Menu();
        Picker();
        // Fighter 1 isn't new; 5 is new and available; 2 is new but locked.
        Assert.Equal(new[] { 1, 5, 2 }, Enumerable.Range(0, 3).Select(i => Avatar(i).skinNo));
        // Only fighter 5 shows the new sign.
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => Avatar(i).NewSign.gameObject.activeSelf));

        // Unlocked while the picker is open, fighter 30 moves into slot 2 with the new sign, and
        // the fighter pushed to slot 3 shows none.
        Saver.MakeAvailable(30);
        Assert.Equal(30, Avatar(2).skinNo);
        Assert.True(Avatar(2).NewSign.gameObject.activeSelf);
        Assert.False(Avatar(3).NewSign.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
