// Stand-in for the AppsFlyer SDK's AppsFlyer class (not available here). Records what it is given.
using System.Collections.Generic;

public static class AppsFlyer
{
    /// <summary>validateReceipt calls: { publicKey, purchaseData, signature, price, currency }.</summary>
    public static readonly List<string[]> ValidatedReceipts = new List<string[]>();
    public static readonly List<KeyValuePair<string, string>> Events = new List<KeyValuePair<string, string>>();
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> RichEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

    // The answer would come from AppsFlyer's servers through AppsFlyerTrackerCallbacks; here only a test gives it.
    public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> additionalParameters)
    {
        ValidatedReceipts.Add(new[] { publicKey, purchaseData, signature, price, currency });
    }

    public static void trackEvent(string eventName, string eventValue) { Events.Add(new KeyValuePair<string, string>(eventName, eventValue)); }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        RichEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, new Dictionary<string, string>(eventValues)));
    }
}
