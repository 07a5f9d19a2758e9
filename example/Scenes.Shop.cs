// MainMenu's shop: ShopManager with its packs and price labels, the loot box roulette, the
// avatars' tap buttons and the new-fighter pop-up.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly string[] ShopProducts = { "noads", "specialpack", "specx2", "lootbox", "ladypack", "allchars", "gold15k", "gold35k", "gold75k", "gold160k" };

    static partial void MenuShop(MainMenu_manager menu)
    {
        ShopManager shop = Add<ShopManager>(Go(menu.transform, "Shop"));
        Transform t = shop.transform;
        foreach (string name in new[] { "ShopBack", "ShopCanvas", "ShopBackButton", "GotNoAds", "GotSarterPack", "GotSpecX2", "GotLadiesPack" })
        {
            GameObject panel = Go(t, name);
            panel.SetActive(false);
            Set(shop, name, panel);
        }
        // The packs and their price labels are on the shop's canvas: the labels read the store each time it opens.
        Transform canvas = shop.ShopCanvas.transform;
        foreach (string name in new[] { "noADsButton", "SpecX2BuyButton", "SpecX2Closed", "StarterPackBuyButton", "StarterPackClosed",
                     "LadyPackBuyButton", "LadyPackClosed", "AllCharsBuyButton", "AllCharsClosed" })
            Set(shop, name, Go(canvas, name, typeof(Button)));
        foreach (string id in ShopProducts) Add<ItemPriceText>(Go(canvas, id + "Price", typeof(Text))).prodictID = id;

        RouletteController box = Add<RouletteController>(Go(t, "LootBox"));
        box.lootBox = true;
        shop.RouletteLootBox = box;
        GameObject boxPanel = Go(box.transform, "Panel");
        boxPanel.SetActive(false);
        Set(box, "panel", boxPanel);
        Set(box, "parent", Go(boxPanel.transform, "Strip", typeof(RectTransform)).transform);
        Set(box, "counter", Go(boxPanel.transform, "Counter", typeof(Text)).GetComponent<Text>());
        Set(box, "button", Button(boxPanel, "TakeButton", () => { box.GetReward(); box.DisableRoulette(); }).gameObject);
        Set(box, "buttonX2", Button(boxPanel, "TakeX2Button", () => Ad(() => { box.GetReward(2); box.DisableRoulette(); })).gameObject);
        Set(box, "redBack", Prefab("RouletteTile", typeof(RectTransform), typeof(Image)));
        int[] gold = { 1000, 2500, 5000 };
        var coins = new CoinInfo[gold.Length];
        for (int i = 0; i < gold.Length; i++) coins[i] = new CoinInfo { reward = gold[i], probability = 3 - i, prefab = Prefab("Coins" + gold[i], typeof(Image)) };
        Set(box, "coins", coins);
        var avatars = new AvatarInfo[(int)Saver.charsCount - 1];
        for (int i = 0; i < avatars.Length; i++) avatars[i] = new AvatarInfo { num = i + 2, probability = 1 };
        Set(box, "avatars", avatars);

        // Each avatar has a button over it; a tap sends the avatar's place in the row to the picker.
        CharacterSelection picker = Find<CharacterSelection>();
        Go(picker.AvatarPrefab.transform, "Tap", typeof(Button), typeof(SendSiblingIndexToCharSelector));

        PopUpBoxer popUp = Add<PopUpBoxer>(Go(menu.PopupBoxerSkin.transform, "Boxer"));
        MenuBoxerSkin menuBoxer = Find<MenuBoxerSkin>();
        popUp.HelmSprite = menuBoxer.HelmSprite;
        popUp.BodySprite = menuBoxer.BodySprite;
    }
}
