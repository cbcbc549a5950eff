/*
 * Decides whether enough deaths and time have passed since a baseline to allow an ad. Timing
 * settings are read from RemoteSettings with fallbacks, Default_Check records the baseline of
 * deaths and time, and Check_Time_Admob compares the current death count and elapsed time against
 * that baseline.
 */
using UnityEngine;

public class Clock_Admob : MonoBehaviour
{
    public static Clock_Admob Instance;

    private float timeLoadAdmob = 20f;
    private int minAds;
    private int maxAds;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        timeLoadAdmob = RemoteSettings.GetFloat("timeAdmob");
        minAds = RemoteSettings.GetInt("MinAds");
        maxAds = RemoteSettings.GetInt("MaxAds");

        // A remote value of zero falls back to 20 s, 4 and 6.
        if (timeLoadAdmob == 0)
        {
            timeLoadAdmob = 20;
        }

        if (minAds == 0)
        {
            minAds = 4;
        }

        if (maxAds == 0)
        {
            maxAds = 6;
        }
    }

    private float time_Save;
    private bool isCheck;

    private int amount_Die_Save;

    private int random_Amount_Die;

    public void Default_Check()
    {
        amount_Die_Save = PlayerPrefs.GetInt("AmountDie");

        time_Save = Time.time;

        // The int overload of Random.Range excludes the maximum, so with 4 and 6 the threshold is
        // 4 or 5.
        random_Amount_Die = Random.Range(minAds, maxAds);
    }

    /// <summary>
    /// Requires more than 5 total deaths. It then returns true if the count is exactly 6 and more
    /// than 40 s have passed, or if deaths since the baseline reach the random threshold after
    /// timeLoadAdmob seconds, or if more than 60 s and at least 2 new deaths have passed. For
    /// example, with a baseline of 10, a threshold of 5 and a timeLoadAdmob of 20, reaching 15
    /// deaths at 25 s returns true. Without a call to Default_Check, the baseline is 0 deaths at
    /// time 0.
    /// </summary>
    public bool Check_Time_Admob()
    {
        isCheck = false;

        if (PlayerPrefs.GetInt("AmountDie") > 5)
        {
            if (PlayerPrefs.GetInt("AmountDie") == 6 && (Time.time - time_Save) > 40f)
            {
                isCheck = true;
            }
            else if (((PlayerPrefs.GetInt("AmountDie") - amount_Die_Save) >= random_Amount_Die) && (Time.time - time_Save) > timeLoadAdmob)
            {
                isCheck = true;
            }
            else if ((Time.time - time_Save) > 60f && ((PlayerPrefs.GetInt("AmountDie") - amount_Die_Save) >= 2))
            {
                isCheck = true;
            }
        }

        return isCheck;
    }
}
