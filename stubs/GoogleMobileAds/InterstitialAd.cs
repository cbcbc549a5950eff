// Stand-in for the Google Mobile Ads (AdMob) SDK, not the real SDK: an interstitial loads at once,
// and showing it logs one line and uses it up.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            // The ad unit id is not needed by the stand-in.
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Does nothing unless loaded; afterwards a new LoadAd is needed.
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            UnityEngine.Debug.Log("[ad] interstitial");
        }
    }

    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
