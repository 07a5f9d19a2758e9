// Stand-in for the AppsFlyer SDK's AppsFlyer class (not available here).
using System.Collections.Generic;

public static class AppsFlyer
{
    // The answer would come from AppsFlyer's servers through AppsFlyerTrackerCallbacks.
    public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> additionalParameters)
    {
    }

    public static void trackEvent(string eventName, string eventValue) { }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
    }
}
