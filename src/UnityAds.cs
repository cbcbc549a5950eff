using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos. The type passed to ShowUnityADS picks the reward granted when the video is
/// watched to the end.
/// </summary>
public class UnityAds : MonoBehaviour
{
    public static UnityAds Instance;

    public string gameId = "1234567";
    public string placement = "rewardedVideo";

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
        Advertisement.Initialize(gameId, true);
    }

    public bool UnityAdsloaded()
    {
        return Advertisement.IsReady(placement);
    }

    public void ShowUnityADS(int type)
    {
        ShowOptions options = new ShowOptions { resultCallback = result => HandleShowResult(result, type) };
        Advertisement.Show(placement, options);
    }

    private void HandleShowResult(ShowResult result, int type)
    {
        // A skipped or failed video grants nothing.
        if (result != ShowResult.Finished)
            return;

        switch (type)
        {
            case 1:
                Chest.Instance.Success_Video_6M();
                break;
            case 3:
                ManagerStart.Instance.Success_Video_CheckPoint();
                break;
            case 4:
                ManagerCanvas.Instance.Susccess_Free_Video();
                break;
            default:
                break;
        }
    }
}
