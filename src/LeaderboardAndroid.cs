/*
 * Keeps one instance across scene loads. It signs the local user in through Unity's Social API at
 * start, opens the leaderboard UI on request, and reports a new best total time.
 */
using UnityEngine;

public class LeaderboardAndroid : MonoBehaviour
{
    public static LeaderboardAndroid Instance;

    public string leaderboard_ID = "leaderboard_total_time";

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
        Social.localUser.Authenticate(success =>
        {
            if (success)
                Debug.Log("Leaderboard: login success");
            else
                Debug.Log("Leaderboard: login failed");
        });
    }

    public void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Once room 12 is won, reports the total of the 12 rooms in whole seconds when it beats
    /// BestTime.
    /// </summary>
    public void AddScoreToLeaderboard_Custom()
    {
        if (PlayerPrefs.GetInt("First_Unlock12") > 0)
        {
            int second = 0;
            int miniSecond = 0;

            // Rooms are keyed 1 to 12, so i + 1 builds Second1 to Second12. A room with no saved
            // time adds 0, because GetInt defaults to 0.
            for (int i = 0; i < 12; i++)
            {
                second += PlayerPrefs.GetInt("Second" + (i + 1).ToString());
                miniSecond += PlayerPrefs.GetInt("MiniSecond" + (i + 1).ToString());
            }

            // 60 MiniSecond make one second, as in ManagerStart.Set_Text_Room.
            second += miniSecond / 60;

            // Summed values of 700 seconds and 150 MiniSecond give 700 + 150 / 60 = 702, and the
            // 30 left over are dropped. Only a strictly smaller total replaces BestTime.
            if (second < PlayerPrefs.GetInt("BestTime"))
            {
                PlayerPrefs.SetInt("BestTime", second);
                PlayerPrefs.Save();

                Social.ReportScore(second, leaderboard_ID, success => { });
            }
        }
    }
}
