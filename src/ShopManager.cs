/*
 * Controls the shop screen. The StartBuy methods log an analytics event and hand the purchase to
 * Purchase.instance, but grant nothing themselves. The Buy and OpenLootBox methods grant the
 * goods, update Saver and refresh the shop buttons. InitShopButtons shows either each pack's buy
 * button or its closed counterpart, based on the saved bought flags. Awake publishes the static
 * instance and shows the no-ads button only while ads are enabled.
 */
using UnityEngine;
using Firebase.Analytics;

public class ShopManager : MonoBehaviour
{
    public GameObject noADsButton;
    public GameObject GotNoAds;
    public GameObject GotSarterPack, GotSpecX2, GotLadiesPack;
    public RouletteController RouletteLootBox;
    public GameObject ShopBack, ShopCanvas, ShopBackButton;
    public GameObject SpecX2BuyButton, SpecX2Closed;
    public GameObject StarterPackBuyButton, StarterPackClosed;
    public GameObject LadyPackBuyButton, LadyPackClosed;
    public GameObject AllCharsBuyButton, AllCharsClosed;

    public static ShopManager instance;

    void Awake()
    {
        instance = this;
        noADsButton.SetActive(Saver.isAdsEnabled);
    }

    public void StartBuyNoAds()
    {
        FirebaseAnalytics.LogEvent("Начал_покупать_НоАдс");
        Purchase.instance.BuyNoADs();
    }

    public void StartBuyAllChars()
    {
        FirebaseAnalytics.LogEvent("Начал_покупать_всех_персонажей");
        Purchase.instance.BuyAllChars();
    }

    public void StartBuyGold(int count)
    {
        FirebaseAnalytics.LogEvent("Начал_покупать_пак_золота");
        Purchase.instance.BuyGold(count);
    }

    public void StartBuyLadies()
    {
        FirebaseAnalytics.LogEvent("Начал_покупать_Леди_Пак");
        Purchase.instance.BuyLadies();
    }

    public void StartBuySpecX2()
    {
        FirebaseAnalytics.LogEvent("Начал_покупать_Профит_Х2");
        Purchase.instance.BuySpecX2();
    }

    public void StartBuyStarterPack()
    {
        FirebaseAnalytics.LogEvent("Начал_покупать_Стартер_Пак");
        Purchase.instance.BuySpecialPack();
    }

    public void StartBuyLootbox()
    {
        FirebaseAnalytics.LogEvent("Начал_покупать_Лутбокс");
        Purchase.instance.BuyLootBox();
    }

    public void BuySpec()
    {
        // The bought flag is set before InitShopButtons so the offer closes right away.
        FirebaseAnalytics.LogEvent("Купил_Профит_Х2");
        Saver.isSpecX2Bought = true;
        BonusManager.instance.UpdateBonusIcon();
        GotSpecX2.SetActive(true);
        InitShopButtons();
    }

    public void BuyAllChars()
    {
        FirebaseAnalytics.LogEvent("Купил_всех_персонажей");
        // Skin numbers run from 1 to charsCount inclusive; skins already owned are skipped.
        for (int i = 1; i < Saver.charsCount+1; i++)
        {
            if (!Saver.SkinIsAvailable(i))
            {
                Saver.MakeAvailable(i, false);
            }
        }

        // The button state is decided by this flag, not by which skins are owned.
        Saver.isAllCharsBought = true;
        InitShopButtons();
    }

    public void BuyGold(int amount)
    {
        FirebaseAnalytics.LogEvent("Купил_пак_золота");
        // The congratulation popup is shown only when a MainMenu_manager exists; the money is
        // added either way.
        if (MainMenu_manager.instance != null)
        {
            MainMenu_manager.instance.MoneyCongrats.text = amount.ToString();
            MainMenu_manager.instance.MoneyCongratsGO.SetActive(true);
        }

        Saver.money += amount;
    }

    /// <summary>
    /// Grants skins 8, 15 and 34 plus 3000 coins, and turns ads off, which also hides the no-ads
    /// button.
    /// </summary>
    public void BuyStarterPack()
    {
        FirebaseAnalytics.LogEvent("Купил_Стартер_Пак");
        Saver.isStartBought = true;
        Saver.MakeAvailable(8, false);
        Saver.MakeAvailable(15, false);
        Saver.MakeAvailable(34, false);
        Saver.AddMoney(3000);
        Saver.isAdsEnabled = false;
        noADsButton.SetActive(false);
        BonusManager.instance.UpdateBonusIcon();
        GotSarterPack.SetActive(true);
        InitShopButtons();
    }

    /// <summary>
    /// Grants skins 51 and 52 plus 7000 coins; unlike the starter pack, it leaves ads enabled.
    /// </summary>
    public void BuyLadiesPack()
    {
        FirebaseAnalytics.LogEvent("Купил_Леди_Пак");
        Saver.isLadiesBought = true;
        Saver.MakeAvailable(51, false);
        Saver.MakeAvailable(52, false);
        Saver.AddMoney(7000);
        BonusManager.instance.UpdateBonusIcon();
        GotLadiesPack.SetActive(true);
        InitShopButtons();
    }

    /// <summary>
    /// Calls no InitShopButtons, because the no-ads offer has its own button, which is hidden here.
    /// </summary>
    public void BuyNoADs()
    {
        FirebaseAnalytics.LogEvent("Купил_НоАдс");
        Saver.isAdsEnabled = false;
        noADsButton.SetActive(false);
        GotNoAds.SetActive(true);
    }

    /// <summary>
    /// Starts the loot-box spin and closes the bonus UI; the prize is paid when the roulette's
    /// GetReward runs.
    /// </summary>
    public void OpenLootBox()
    {
        FirebaseAnalytics.LogEvent("Купил_Лутбокс");
        RouletteLootBox.RouletteStart();
        BonusManager.instance.CloseBonusUI();
    }

    /// <summary>
    /// Unlocks one skin, refreshes character selection, and lowers AllSkippedAfterFight by one
    /// without going below zero.
    /// </summary>
    public void BuyHero(int skinNo)
    {
        FirebaseAnalytics.LogEvent("Купил_Персонажа", "Номер_скина", skinNo);
        Saver.MakeAvailable(skinNo);
        AudioPlayer.Instance.PlayApplause();
        CharacterSelection.instance.AfterBuy();
        if (Saver.AllSkippedAfterFight > 0)
        {
            Saver.AllSkippedAfterFight--;
        }
    }

    /// <summary>
    /// The buttons are refreshed on every open so they match purchases made since the last visit.
    /// </summary>
    public void ShopEnable()
    {
        ShopBack.SetActive(true);
        ShopCanvas.SetActive(true);
        ShopBackButton.SetActive(true);
        InitShopButtons();
        FirebaseAnalytics.LogEvent("Открыл_магазин");
    }

    /// <summary>
    /// In each pair the two objects take opposite states, so exactly one of buy or closed is active
    /// per pack.
    /// </summary>
    void InitShopButtons()
    {
        SpecX2BuyButton.SetActive(!Saver.isSpecX2Bought);
        SpecX2Closed.SetActive(Saver.isSpecX2Bought);
        StarterPackBuyButton.SetActive(!Saver.isStartBought);
        StarterPackClosed.SetActive(Saver.isStartBought);
        LadyPackBuyButton.SetActive(!Saver.isLadiesBought);
        LadyPackClosed.SetActive(Saver.isLadiesBought);
        AllCharsBuyButton.SetActive(!Saver.isAllCharsBought);
        AllCharsClosed.SetActive(Saver.isAllCharsBought);
    }

    /// <summary>
    /// Hides the three shop objects and leaves the button states unchanged.
    /// </summary>
    public void ShopDisable()
    {
        ShopBack.SetActive(false);
        ShopCanvas.SetActive(false);
        ShopBackButton.SetActive(false);
    }
}
