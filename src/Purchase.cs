/*
 * Sets up Unity IAP with a fixed list of consumable products, sells them by ID and grants each
 * purchase whose receipt passes validation. Start keeps one persistent instance and initializes
 * the store once; OnInitialized keeps the controller and extension provider in static fields and
 * caches localized prices in CachedPrices. ProcessPurchase checks the receipt locally, sends it to
 * AppsFlyer, records the product in CurrentBuyId, then grants it through ShopManager when that
 * exists or straight into Saver otherwise. The AppsFlyer callbacks report the outcome for
 * CurrentBuyId and clear it, and GetProductPrice returns live prices with the cached ones as
 * fallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using I2.Loc.SimpleJSON;

public class Purchase : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These IDs must match those registered in InitializePurchasing and those compared in
    /// ProcessPurchase and GetProductPrice.
    /// </summary>
    public static string kProductNoADs = "noads";
    public static string kProductStarterPack = "specialpack";
    public static string kProductSpecX2 = "specx2";
    public static string kProductLootBox = "lootbox";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
    /// <summary>
    /// Static, so the store connection outlives scene loads and duplicate instances; both stay null
    /// until OnInitialized.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// ID of the last processed purchase, read by the AppsFlyer callbacks and reset to empty by
    /// them.
    /// </summary>
    private static string CurrentBuyId = string.Empty;

    /// <summary>
    /// Singleton reference; other scripts, such as ItemPriceText, check it for null before asking
    /// for prices.
    /// </summary>
    public static Purchase instance;

    private static Action<bool> rf;
    private static Dictionary<string, int> rg;

    /// <summary>
    /// The first instance claims the singleton and survives scene loads, while later copies destroy
    /// themselves; initialization is skipped when a controller already exists.
    /// </summary>
    void Start()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }
        else
            Destroy(gameObject);

        AppsFlyerTrackerCallbacks.OnValidSuccess += OnValidSuccess;
        AppsFlyerTrackerCallbacks.OnValidFailure += OnValidFailure;
    }

    /// <summary>
    /// Registers every product as Consumable and starts the asynchronous setup; Unity IAP answers
    /// through OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductNoADs, ProductType.Consumable);
        builder.AddProduct(kProductStarterPack, ProductType.Consumable);
        builder.AddProduct(kProductSpecX2, ProductType.Consumable);
        builder.AddProduct(kProductLootBox, ProductType.Consumable);
        builder.AddProduct("allchars", ProductType.Consumable);
        builder.AddProduct("gold15k", ProductType.Consumable);
        builder.AddProduct("gold35k", ProductType.Consumable);
        builder.AddProduct("gold75k", ProductType.Consumable);
        builder.AddProduct("gold160k", ProductType.Consumable);
        builder.AddProduct("ladypack", ProductType.Consumable);

        // Example: i = 20 registers hero20, while i = 33 registers nothing because it is in the
        // excluded list.
        for (int i = 2; i <= 50; i++)
        {
            if (!(i == 33 || i == 34 || i == 35 || i == 44 || i == 45 || i == 51 || i == 52))
            {
                builder.AddProduct("hero" + i.ToString(), ProductType.Consumable);
            }
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both the controller and the extension provider must be set before any purchase or restore.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    #region Покупки

    /// <summary>
    /// Offered only while ads are still enabled, so it is not bought again once ads are off.
    /// </summary>
    public void BuyNoADs()
    {
        if (Saver.isAdsEnabled)
        {
            BuyProductID(kProductNoADs);
        }
    }

    public void BuyAllChars()
    {
        BuyProductID("allchars");
    }

    /// <summary>
    /// Only the four listed amounts map to products; any other count does nothing.
    /// </summary>
    public void BuyGold(int count)
    {
        switch (count)
        {
            case 15000:
                BuyProductID("gold15k");
                break;
            case 35000:
                BuyProductID("gold35k");
                break;
            case 75000:
                BuyProductID("gold75k");
                break;
            case 160000:
                BuyProductID("gold160k");
                break;
            default:
                break;
        }
    }

    public void BuyLadies()
    {
        BuyProductID("ladypack");
    }

    /// <summary>
    /// Skipped once the starter pack flag is set in Saver.
    /// </summary>
    public void BuySpecialPack()
    {
        if (!Saver.isStartBought)
        {
            BuyProductID(kProductStarterPack);
        }
    }

    public void BuySpecX2()
    {
        if (!Saver.isSpecX2Bought)
        {
            BuyProductID(kProductSpecX2);
        }
    }

    public void BuyLootBox()
    {
        BuyProductID(kProductLootBox);
    }

    /// <summary>
    /// BuyProductID logs and stops if the built ID was not registered.
    /// </summary>
    public void BuyHero(int skinNo)
    {
        BuyProductID("hero" + skinNo.ToString());
    }

    /// <summary>
    /// Only starts the store flow; the outcome arrives later in ProcessPurchase or
    /// OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // A product that was not registered, or is currently unavailable, is only logged.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    #endregion

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Called by Unity IAP once the store is ready. Each hero tier price is cached from one sample
    /// product (hero2, hero21, hero46, hero31), matching the tiers used in GetProductPrice.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        if (CheckForPrice("hero2"))
        {
            CachedPrices.HeroTier1Price = m_StoreController.products.WithID("hero2").metadata.localizedPriceString;
        }
        if (CheckForPrice("hero21"))
        {
            CachedPrices.HeroTier2Price = m_StoreController.products.WithID("hero21").metadata.localizedPriceString;
        }
        if (CheckForPrice("hero46"))
        {
            CachedPrices.HeroTier3Price = m_StoreController.products.WithID("hero46").metadata.localizedPriceString;
        }
        if (CheckForPrice("hero31"))
        {
            CachedPrices.HeroTier4Price = m_StoreController.products.WithID("hero31").metadata.localizedPriceString;
        }

        if (CheckForPrice("noads"))
        {
            CachedPrices.NoAdsPrice = m_StoreController.products.WithID("noads").metadata.localizedPriceString;
        }
        if (CheckForPrice("specialpack"))
        {
            CachedPrices.StarterPackPrice = m_StoreController.products.WithID("specialpack").metadata.localizedPriceString;
        }
        if (CheckForPrice("specx2"))
        {
            CachedPrices.SpecX2Price = m_StoreController.products.WithID("specx2").metadata.localizedPriceString;
        }
        if (CheckForPrice("lootbox"))
        {
            CachedPrices.LootBoxPrice = m_StoreController.products.WithID("lootbox").metadata.localizedPriceString;
        }

        if (CheckForPrice("ladypack"))
        {
            CachedPrices.LadyPackPrice = m_StoreController.products.WithID("ladypack").metadata.localizedPriceString;
        }
        if (CheckForPrice("allchars"))
        {
            CachedPrices.AllCharsPrice = m_StoreController.products.WithID("allchars").metadata.localizedPriceString;
        }

        if (CheckForPrice("gold15k"))
        {
            CachedPrices.Gold15kPrice = m_StoreController.products.WithID("gold15k").metadata.localizedPriceString;
        }
        if (CheckForPrice("gold35k"))
        {
            CachedPrices.Gold35kPrice = m_StoreController.products.WithID("gold35k").metadata.localizedPriceString;
        }
        if (CheckForPrice("gold75k"))
        {
            CachedPrices.Gold75kPrice = m_StoreController.products.WithID("gold75k").metadata.localizedPriceString;
        }
        if (CheckForPrice("gold160k"))
        {
            CachedPrices.Gold160kPrice = m_StoreController.products.WithID("gold160k").metadata.localizedPriceString;
        }
    }

    /// <summary>
    /// Only logs; the static fields stay null, so purchases stop at the initialization check and
    /// prices come from the cache.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Unity IAP calls this for each purchase, including ones left unfinished in an earlier
    /// session. Returning Complete marks the purchase as handled, so the store does not deliver it
    /// again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool validPurchase = true; // Presume valid for platforms with no R.V.
        // Unity IAP's validation logic is only included on these platforms.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
                AppleTangle.Data(), "com.SymeLia.Punchmasters");
        // Validate throws IAPSecurityException when a receipt fails the check against the tangle
        // data and app identifier.
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt receipt in result)
            {
                Debug.LogFormat("Product[{0}, {1}, {2}]", receipt.transactionID, receipt.purchaseDate, receipt.productID);
            }
        }
        catch (IAPSecurityException)
        {
            Debug.LogError("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        // A receipt that fails validation is closed as Complete without anything being granted.
        if (!validPurchase)
        {
            Debug.Log("ProcessPurchase, Process not valid");
            return PurchaseProcessingResult.Complete;
        }

        // The Unity IAP receipt is JSON whose Payload field is itself JSON text; parsing it again
        // gives the signed json and signature that AppsFlyer needs.
        JSONNode jSONA = JSONNode.Parse(args.purchasedProduct.receipt);
        JSONNode jSONB = JSONNode.Parse(jSONA["Payload"]);
        string signature = jSONB["signature"];
        string json = jSONB["json"];
        // The Base64 form of the same data given to the validator is passed as the public key.
        string googlePublicKey = Convert.ToBase64String(GooglePlayTangle.Data());

        AppsFlyer.validateReceipt(googlePublicKey, json,
                signature, args.purchasedProduct.metadata.localizedPriceString, args.purchasedProduct.metadata.isoCurrencyCode, null);

        // Assigned right after the AppsFlyer request is sent; OnValidSuccess and OnValidFailure
        // read it.
        CurrentBuyId = args.purchasedProduct.definition.id;
        // Each branch hands the grant to ShopManager when its instance is set, and otherwise
        // writes the reward straight into Saver.
        if (string.Equals(CurrentBuyId, kProductNoADs, StringComparison.Ordinal))
        {
            if (ShopManager.instance != null)
            {
                ShopManager.instance.BuyNoADs();
            }
            else
            {
                Saver.isAdsEnabled = false;
            }
        }
        else if (string.Equals(CurrentBuyId, kProductStarterPack, StringComparison.Ordinal))
        {
            if (ShopManager.instance != null)
            {
                ShopManager.instance.BuyStarterPack();
            }
            else
            {
                Saver.isStartBought = true;
                Saver.MakeAvailable(8, false);
                Saver.MakeAvailable(15, false);
                Saver.MakeAvailable(34, false);
                Saver.AddMoney(3000);
                Saver.isAdsEnabled = false;
            }
        }
        else if (string.Equals(CurrentBuyId, kProductSpecX2, StringComparison.Ordinal))
        {
            if (ShopManager.instance != null)
            {
                ShopManager.instance.BuySpec();
            }
            else
            {
                Saver.isSpecX2Bought = true;
            }
        }
        else if (string.Equals(CurrentBuyId, kProductLootBox, StringComparison.Ordinal))
        {
            if (ShopManager.instance != null)
            {
                ShopManager.instance.OpenLootBox();
            }
        }
        else if (string.Equals(CurrentBuyId, "ladypack", StringComparison.Ordinal))
        {
            if (ShopManager.instance != null)
            {
                ShopManager.instance.BuyLadiesPack();
            }
            else
            {
                Saver.isLadiesBought = true;
                Saver.MakeAvailable(51, false);
                Saver.MakeAvailable(52, false);
                Saver.AddMoney(7000);
            }
        }
        else if (string.Equals(CurrentBuyId, "allchars", StringComparison.Ordinal))
        {
            if (ShopManager.instance != null)
            {
                ShopManager.instance.BuyAllChars();
            }
            else
            {
                // Makes every skin from 1 to Saver.charsCount inclusive available, skipping those
                // already unlocked.
                for (int i = 1; i <Saver.charsCount + 1; i++)
                {
                    if (!Saver.SkinIsAvailable(i))
                    {
                        Saver.MakeAvailable(i, false);
                    }
                }
                Saver.isAllCharsBought = true;
            }
        }
        else if (CurrentBuyId.StartsWith("gold", StringComparison.Ordinal))
        {
            // Example: "gold75k" sets i to 75000, while an unlisted gold ID leaves i at 0 and
            // grants nothing.
            int i = 0;
            if (string.Equals(CurrentBuyId, "gold15k", StringComparison.Ordinal))
            {
                i = 15000;
            }
            if (string.Equals(CurrentBuyId, "gold35k", StringComparison.Ordinal))
            {
                i = 35000;
            }
            if (string.Equals(CurrentBuyId, "gold75k", StringComparison.Ordinal))
            {
                i = 75000;
            }
            if (string.Equals(CurrentBuyId, "gold160k", StringComparison.Ordinal))
            {
                i = 160000;
            }
            if (i != 0)
            {
                if (ShopManager.instance != null)
                {
                    ShopManager.instance.BuyGold(i);
                }
                else
                {
                    Saver.money += i;
                }
            }
        }
        else if (CurrentBuyId.StartsWith("hero", StringComparison.Ordinal))
        {
            if (ShopManager.instance != null)
            {
                // The text after "hero" is the skin number, so "hero21" gives 21; int.Parse throws
                // if that text is not an integer.
                ShopManager.instance.BuyHero(int.Parse(CurrentBuyId.Remove(0, 4)));
            }
            else
            {
                Saver.MakeAvailable(int.Parse(CurrentBuyId.Remove(0, 4)), true);
            }
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Both AppsFlyer callbacks clear CurrentBuyId, so the next purchase starts from an empty ID.
    /// </summary>
    public void OnValidSuccess()
    {
        AF_TrackBuyEvent(CurrentBuyId);
        CurrentBuyId = string.Empty;
    }

    public void OnValidFailure()
    {
        AppsFlyer.trackEvent("af_purchase_valid_failed", CurrentBuyId);
        CurrentBuyId = string.Empty;
    }

    /// <summary>
    /// Only logs; nothing is granted.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Looks the product up by ID in the static controller and reports its currency code and
    /// localized price as purchase revenue.
    /// </summary>
    private static void AF_TrackBuyEvent(string productID)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_currency", m_StoreController.products.WithID(productID).metadata.isoCurrencyCode);
        eventValue.Add("af_revenue", m_StoreController.products.WithID(productID).metadata.localizedPrice.ToString());
        AppsFlyer.trackRichEvent("af_purchase", eventValue);
    }

    #region Prices Functions

    /// <summary>
    /// For known IDs, returns the live localized price when CheckForPrice allows it and refreshes
    /// the cache with that price; otherwise it returns the cached price. Any other ID gets an empty
    /// string.
    /// </summary>
    public string GetProductPrice(string productID)
    {
        switch (productID)
        {
            case "noads":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.NoAdsPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                    }
                    else
                    {
                        return CachedPrices.NoAdsPrice;
                    }
                }
            case "specialpack":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.StarterPackPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                    }
                    else
                    {
                        return CachedPrices.StarterPackPrice;
                    }
                }
            case "specx2":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.SpecX2Price = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.SpecX2Price;
                    }
                }
            case "lootbox":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.LootBoxPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.LootBoxPrice;
                    }
                }
            case "ladypack":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.LadyPackPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.LadyPackPrice;
                    }
                }
            case "allchars":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.AllCharsPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.AllCharsPrice;
                    }
                }
            case "gold15k":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.Gold15kPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.Gold15kPrice;
                    }
                }
            case "gold35k":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.Gold35kPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.Gold35kPrice;
                    }
                }
            case "gold75k":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.Gold75kPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.Gold75kPrice;
                    }
                }
            case "gold160k":
                {
                    if (CheckForPrice(productID))
                    {
                        CachedPrices.Gold160kPrice = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        return m_StoreController.products.WithID(productID).metadata.localizedPriceString;

                    }
                    else
                    {
                        return CachedPrices.Gold160kPrice;
                    }
                }
            default:
                // Hero prices are shared per tier: 7 and 46 to 49 are tier 3; 31, 32 and 50 are
                // tier 4; 21 to 30 and 36 to 43 are tier 2; 2 to 6 and 8 to 20 are tier 1. For
                // example, hero47 returns its live price and stores it as the tier 3 price, and
                // hero33 matches no tier and returns "".
                if (productID.StartsWith("hero"))
                {
                    // int.Parse throws FormatException if the text after "hero" is not a number.
                    int heroID = int.Parse(productID.Remove(0, 4));
                    if (heroID == 7 || (heroID >= 46 && heroID <= 49))
                    {
                        if (CheckForPrice(productID))
                        {
                            CachedPrices.HeroTier3Price = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                            return m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        }
                        else
                        {
                            return CachedPrices.HeroTier3Price;
                        }
                    }
                    else if (heroID == 31 || heroID == 32 || heroID == 50)
                    {
                        if (CheckForPrice(productID))
                        {
                            CachedPrices.HeroTier4Price = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                            return m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        }
                        else
                        {
                            return CachedPrices.HeroTier4Price;
                        }
                    }
                    else if (heroID >= 21 && heroID <= 30 || heroID >= 36 && heroID <= 43)
                    {
                        if (CheckForPrice(productID))
                        {
                            CachedPrices.HeroTier2Price = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                            return m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        }
                        else
                        {
                            return CachedPrices.HeroTier2Price;
                        }
                    }
                    else if (heroID >= 2 && heroID <= 6 || heroID >= 8 && heroID <= 20)
                    {
                        if (CheckForPrice(productID))
                        {
                            CachedPrices.HeroTier1Price = m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                            return m_StoreController.products.WithID(productID).metadata.localizedPriceString;
                        }
                        else
                        {
                            return CachedPrices.HeroTier1Price;
                        }
                    }
                    else return "";
                }
                else return "";
        }
    }

    /// <summary>
    /// True only when the store is initialized, the product is available and it has a price string;
    /// every live-price read depends on this check.
    /// </summary>
    private bool CheckForPrice(string productID)
    {
        if (m_StoreController != null)
        {
            if (m_StoreController.products.WithID(productID).availableToPurchase == true)
            {
                if (m_StoreController.products.WithID(productID).metadata.localizedPriceString != null)
                {
                    return true;
                }
                else return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    #endregion
}
