/*
 * Counts up a per-scene timer in ticks and seconds, shows both in text fields, and saves them to
 * PlayerPrefs as it goes so the next load resumes from there. Set_Last_Time loads the saved values
 * and picks the background that fits the number of digits in the seconds. Update advances the
 * count unless isStop is set, and swaps to a wider background each time the seconds gain a digit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    public Text text_minisecond;
    public Text text_second;

    private float timeCount;
    /// <summary>
    /// At most one tick happens per frame; the leftover time carries over, so below 50 fps the
    /// clock runs slow.
    /// </summary>
    private float timeDelay = 0.02f;

    /// <summary>
    /// Tick count within the current second. The displayed values run from 1 to 61 before the count
    /// returns to 0.
    /// </summary>
    public int minisecond;
    public int second;

    public GameObject obj_BgSort9;
    public GameObject obj_BgSort99;
    public GameObject obj_BgSort999;
    public GameObject obj_BgSort9999;
    public GameObject obj_BgSort99999;
    public GameObject obj_BgSort999999;

    /// <summary>
    /// While true, Update stops counting, and the values last saved stay in PlayerPrefs.
    /// </summary>
    public bool isStop;

    public void Set_Last_Time()
    {
        // The keys include the scene index, so each scene keeps its own time.
        string secondText = "Second_Save" + ManagerMaths.Instance.indexSence.ToString();
        string minisecondText = "MiniSecond_Save" + ManagerMaths.Instance.indexSence.ToString();

        minisecond = PlayerPrefs.GetInt(minisecondText);
        second = PlayerPrefs.GetInt(secondText);

        text_minisecond.text = minisecond.ToString();
        text_second.text = second.ToString();

        Check_Bg_Time_Start();
    }

    void Start()
    {

        Set_Last_Time();
    }

    void Update()
    {
        if (!isStop)
        {
            timeCount += Time.deltaTime;

            // A second is counted after 61 ticks, because the reset waits for minisecond to pass
            // 60. At 0.02 s per tick, that is 1.22 s of play.
            if (timeCount > timeDelay)
            {
                timeCount -= timeDelay;
                minisecond += 1;

                // Saved on every tick, so a reload loses at most the current tick.
                Save_Time(false, 0, minisecond);

                text_minisecond.text = minisecond.ToString();

                if (minisecond > 60)
                {
                    minisecond = 0;
                    second += 1;

                    // The stored minisecond goes back to 0 with it, so a reload resumes here.
                    Save_Time(true, second, 0);
                    Save_Time(false, 0, 0);

                    // The background swaps only at the exact moment the seconds gain a digit; for
                    // example, going from 9 to 10 shows obj_BgSort99. Times loaded from
                    // PlayerPrefs use Check_Bg_Time_Start instead.
                    if (second == 10)
                    {
                        obj_BgSort9.SetActive(false);
                        obj_BgSort99.SetActive(true);
                    }

                    if (second == 100)
                    {
                        obj_BgSort99.SetActive(false);
                        obj_BgSort999.SetActive(true);
                    }

                    if (second == 1000)
                    {
                        obj_BgSort999.SetActive(false);
                        obj_BgSort9999.SetActive(true);
                    }

                    if (second == 10000)
                    {
                        obj_BgSort9999.SetActive(false);
                        obj_BgSort99999.SetActive(true);
                    }

                    if (second == 100000)
                    {
                        obj_BgSort99999.SetActive(false);
                        obj_BgSort999999.SetActive(true);
                    }

                    text_second.text = second.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Hides obj_BgSort9 and then shows the one background that matches the digit count; for
    /// example, 250 seconds shows obj_BgSort999. The other backgrounds keep whatever state they
    /// had, and at 1000000 seconds or more none is shown.
    /// </summary>
    private void Check_Bg_Time_Start()
    {
        obj_BgSort9.SetActive(false);

        if (second < 10)
        {
            obj_BgSort9.SetActive(true);
        }
        else if (second < 100)
        {
            obj_BgSort99.SetActive(true);
        }
        else if (second < 1000)
        {
            obj_BgSort999.SetActive(true);
        }
        else if (second < 10000)
        {
            obj_BgSort9999.SetActive(true);
        }
        else if (second < 100000)
        {
            obj_BgSort99999.SetActive(true);
        }
        else if (second < 1000000)
        {
            obj_BgSort999999.SetActive(true);
        }
    }

    /// <summary>
    /// Writes either the seconds or the ticks under the current scene's key and saves at once. The
    /// argument that does not apply is ignored.
    /// </summary>
    private void Save_Time(bool isSecond, int second_S, int minisecond_S)
    {
        string secondText = "Second_Save" + ManagerMaths.Instance.indexSence.ToString();
        string minisecondText = "MiniSecond_Save" + ManagerMaths.Instance.indexSence.ToString();

        if (isSecond)
        {
            PlayerPrefs.SetInt(secondText, second_S);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt(minisecondText, minisecond_S);
            PlayerPrefs.Save();
        }
    }
}
