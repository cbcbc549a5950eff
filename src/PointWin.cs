/*
 * Ends a level the first time the player enters this trigger: it stops the clock, saves unlock
 * progress and the best time in PlayerPrefs, reports the win, and locks player and canvas. It then
 * changes the visuals after 0.5 s and shows the end screen after 4 s. Keys carry the level index
 * from ManagerMaths, so each level keeps its own records.
 */
using UnityEngine;


public class PointWin : MonoBehaviour
{
    public Animator anim;
    public SpriteRenderer Ig;
    public SpriteRenderer Ig_Green;
    bool isTrigger;

    public GameObject obj_Ex;
    public GameObject obj_PlayLight;
    public GameObject obj_Red;
    public Transform pointLockMap0, pointLockMap1, pointLockMap2, pointLockMap3, pointLockMap4;

    int star;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // isTrigger lets the whole win sequence run once; later contacts do nothing.
        if (!isTrigger)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                ManagerCanvas.Instance.clock.isStop = true;
                MusicManager.Instance.Point_Win();
                // UnlockLevel only grows: winning level 3 sets it to 4 unless it is already 4 or
                // higher.
                if (PlayerPrefs.GetInt("UnlockLevel") < ManagerMaths.Instance.indexSence + 1)
                {
                    PlayerPrefs.SetInt("UnlockLevel", ManagerMaths.Instance.indexSence + 1);
                    PlayerPrefs.Save();
                }


                string first = "First_Unlock" + ManagerMaths.Instance.indexSence.ToString();
                string second = "Second" + ManagerMaths.Instance.indexSence.ToString();
                string miniSecond = "MiniSecond" + ManagerMaths.Instance.indexSence.ToString();

                // Luu thoi gian nho hon
                if (PlayerPrefs.GetInt(second) > ManagerCanvas.Instance.clock.second || (PlayerPrefs.GetInt(second) == ManagerCanvas.Instance.clock.second && PlayerPrefs.GetInt(miniSecond) >= ManagerCanvas.Instance.clock.minisecond))
                {
                    // Reached when the stored seconds are greater, or equal with stored
                    // mini-seconds greater or equal; a missing key reads as 0, so on a first win
                    // this usually fails and the first-win block below writes the time instead.
                    PlayerPrefs.SetInt(miniSecond, ManagerCanvas.Instance.clock.minisecond);
                    PlayerPrefs.Save();
                    PlayerPrefs.SetInt(second, ManagerCanvas.Instance.clock.second);
                    PlayerPrefs.Save();
                }


                // Lan dau Win
                if (PlayerPrefs.GetInt(first) == 0)
                {
                    // Both time keys are written here whatever the comparison above decided, so
                    // the first recorded time is this run's.
                    PlayerPrefs.SetInt(first, 1);
                    PlayerPrefs.Save();

                    PlayerPrefs.SetInt(second, ManagerCanvas.Instance.clock.second);
                    PlayerPrefs.Save();
                    
                    PlayerPrefs.SetInt(miniSecond, ManagerCanvas.Instance.clock.minisecond);
                    PlayerPrefs.Save();
                    FBAPI.Instance.PostEvent_String("Win_First" + ManagerMaths.Instance.indexSence.ToString());
                }// Lan sau
                else
                {
                    FBAPI.Instance.PostEvent_String("Win_Again" + ManagerMaths.Instance.indexSence.ToString());
                }

                LeaderboardAndroid.Instance.AddScoreToLeaderboard_Custom();

                ManagerCanvas.Instance.Defaul_Checkpoint();
                ManagerCanvas.Instance.Set_Win_Lock();
                Player.Instance.Set_Lock_Win();
                // The star count is read now, with the clock stopped, and held until Delay_Fade
                // passes it to the win panel.
                star = ManagerCanvas.Instance.Get_Star();
                obj_Ex.SetActive(true);
                isTrigger = true;
                Invoke("Delay", 0.5f);
                Invoke("Delay_Fade", 4f);
            }
        }
    }

    void Delay()
    {
        obj_PlayLight.SetActive(false);
        obj_Red.SetActive(true);
        anim.enabled = false;
        Ig.color = Color.red;
        Ig_Green.enabled = false;
    }

    void Delay_Fade()
    {
        // Level index 12 gets End_Win instead of the win panel.
        if (ManagerMaths.Instance.indexSence == 12)
        {
            ManagerCanvas.Instance.End_Win();
        }
        else
        {
            ManagerCanvas.Instance.Show_Panel_Win(star);
        }
    }
}
