/// <summary>
/// Last store prices seen, so price labels have a value while the store is not ready.
/// </summary>
public static class CachedPrices
{
    public static string HeroTier1Price = string.Empty;
    public static string HeroTier2Price = string.Empty;
    public static string HeroTier3Price = string.Empty;
    public static string HeroTier4Price = string.Empty;
    public static string NoAdsPrice = string.Empty;
    public static string StarterPackPrice = string.Empty;
    public static string SpecX2Price = string.Empty;
    public static string LootBoxPrice = string.Empty;
    public static string LadyPackPrice = string.Empty;
    public static string AllCharsPrice = string.Empty;
    public static string Gold15kPrice = string.Empty;
    public static string Gold35kPrice = string.Empty;
    public static string Gold75kPrice = string.Empty;
    public static string Gold160kPrice = string.Empty;
}
