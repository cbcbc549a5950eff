using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial ads. Clock_Admob on the same object decides when one may follow a death.
/// </summary>
public class AdmodADS : MonoBehaviour
{
    public static AdmodADS Instance;

    public string adUnitId = "ca-app-pub-3940256099942544/1033173712";

    private InterstitialAd interstitial;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            DestroyImmediate(gameObject);
    }

    void Start()
    {
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void Default_Check()
    {
        Clock_Admob.Instance.Default_Check();
    }

    /// <summary>
    /// isScene true is a scene change and shows any loaded ad. False is a death, which also needs
    /// Clock_Admob to allow it.
    /// </summary>
    public void ShowFullBaner(bool isScene)
    {
        if (interstitial == null || !interstitial.IsLoaded())
            return;

        if (!isScene && !Clock_Admob.Instance.Check_Time_Admob())
            return;

        interstitial.Show();

        Default_Check();

        // An interstitial shows once, so a new one is loaded for next time.
        RequestInterstitial();
    }
}
