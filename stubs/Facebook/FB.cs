// Stand-in for the Facebook SDK, not the real SDK: app events and link shares are only logged.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        // valueToSum and parameters are accepted as in the SDK but not logged.
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            UnityEngine.Debug.Log("[event] " + logEvent);
        }

        // The title, description and photo are accepted as in the SDK but not logged.
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null)
        {
            UnityEngine.Debug.Log("[share] " + contentURL);
        }
    }
}
