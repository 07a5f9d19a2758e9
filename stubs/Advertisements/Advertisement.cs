// Stand-in for UnityEngine.Advertisements (Unity Ads; not available here).
// No ad network: no placement is ready and Show reports Failed, unless a test sets a placement ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();
        /// <summary>Placements shown, in order (ready or not).</summary>
        public static readonly List<string> Shown = new List<string>();

        public static void Initialize(string gameId, bool testMode = false) { }

        public static bool IsReady(string placementId) { return placementId != null && ready.ContainsKey(placementId); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown.Add(placementId);
            ShowResult result = IsReady(placementId) ? ready[placementId] : ShowResult.Failed;
            showOptions?.resultCallback?.Invoke(result);
        }

        /// <summary>Test-facing: makes a placement ready; showing it gives this result.</summary>
        public static void SetReady(string placementId, ShowResult result) { ready[placementId] = result; }

        /// <summary>Test-facing: no placement is ready any more.</summary>
        public static void ClearReady() { ready.Clear(); }
    }
}
