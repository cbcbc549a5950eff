// Stand-in for the Unity Ads SDK, not the real SDK: once initialized a video is always ready (unless
// the host turns fill off); showing it logs one line and finishes at once.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        // Stand-in only (the real SDK has no such switch): false makes the network have no ads to show.
        public static bool fill = true;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && fill;
        }

        // Reports the result through options.resultCallback before returning.
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(placementId))
            {
                Debug.Log("[ad] video " + placementId);
                result = ShowResult.Finished;
            }
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
