// Stand-in for the AppsFlyer SDK's AppsFlyerTrackerCallbacks (receipt validation answers; not available here).
using System;

public static class AppsFlyerTrackerCallbacks
{
    public static event Action OnValidSuccess;
    public static event Action OnValidFailure;
}
