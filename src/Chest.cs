/*
 * Runs a timed stamina chest whose countdown and state are kept in PlayerPrefs. Opening the chest
 * stores the current time in ticks and starts a wait of 1800000 ms, thirty minutes, by default.
 * Update formats the time left, and IsChestReady switches the UI to a ready state once the wait
 * has run out; Btn_Get_Stamina then grants 200 stamina and resets the flags. A rewarded video
 * removes six minutes from the wait, and Show_Btn_WatchVideo6M decides when the video button
 * reappears. All of these share isClick, which is false during a countdown and true when the chest
 * can be opened or collected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Chest : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance so that other scripts can reach it.
    /// </summary>
    public static Chest Instance;
    public ulong lastChestOpen;

    /// <summary>
    /// The wait in milliseconds. It is a float, so the subtractions from it below are float math
    /// and can go negative.
    /// </summary>
    private float msToWait = 1800000;
    public Text chestTimer;

    public GameObject obj_Unlock_Stamina;
    public GameObject obj_Arrow;
    public GameObject obj_Ig_Clock;

    private bool isFirst_Start;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so on the first enable isFirst_Start is still false and
    /// Start does the setup. Later re-enables repeat the setup here.
    /// </summary>
    private void OnEnable()
    {
        obj_Ex_Stamina.SetActive(false);

        if (isFirst_Start)
        {
            Set_Chest();
        }
    }

    void Start()
    {
        if (!isFirst_Start)
        {
            isFirst_Start = true;
            Set_Chest();
        }
    }

    private void Set_Chest()
    {
        // Missing keys are created with defaults: no chest running, not ready, and both wait times
        // at 1800000 ms.
        if (!PlayerPrefs.HasKey("FistChest"))
        {
            PlayerPrefs.SetInt("FistChest", 0);
            PlayerPrefs.Save();
        }


        if (!PlayerPrefs.HasKey("ChestReady"))
        {
            PlayerPrefs.SetInt("ChestReady", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("TimeChest"))
        {
            PlayerPrefs.SetString("TimeChest", "1800000");
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("TimeChestCurrent"))
        {
            PlayerPrefs.SetString("TimeChestCurrent", "1800000");
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("LastChestOpenGift"))
        {
            PlayerPrefs.SetString("LastChestOpenGift", "0");
            PlayerPrefs.Save();
        }

        lastChestOpen = ulong.Parse(PlayerPrefs.GetString("LastChestOpenGift"));

        // If no countdown is running and the player has 25 stamina or less, the countdown starts
        // automatically.
        if (PlayerPrefs.GetInt("FistChest") == 0 && PlayerPrefs.GetInt("Stamina") <= 25)
        {
            ChestClick();
        }

        if (PlayerPrefs.GetInt("FistChest") == 1)
        {
            // A countdown is already running. If time remains, taps are blocked and the clock is
            // shown; if it has run out, IsChestReady has already switched the UI.
            if (!IsChestReady())
            {
                isClick = false;
                obj_Clock.SetActive(true);
                obj_Ig_Clock.SetActive(true);

                Show_Btn_Video();
            }
            else
            {
                obj_Clock.SetActive(false);
            }
        }

        // Removing the listeners first keeps a single handler when Set_Chest runs again on a
        // re-enable.
        btn_Get.onClick.RemoveAllListeners();
        btn_Get.onClick.AddListener(() =>
        {
            Btn_Get_Stamina();
        });

        // Loaded last so that the wait includes any cuts saved by Minus_Chest. If ChestClick ran
        // above, it has already reset this key to 1800000.
        msToWait = ulong.Parse(PlayerPrefs.GetString("TimeChestCurrent"));
    }

    public GameObject lockIg;
    public GameObject obj_Clock;

    public GameObject obj_Ex_Stamina;

    void Update()
    {
        Show_Btn_WatchVideo6M();

        // Counts down only while the chest is running and the clock is visible. Once IsChestReady
        // returns true, setting isClick ends this branch.
        if (!isClick && obj_Clock.activeInHierarchy)
        {
            if (IsChestReady())
            {
                isClick = true;
            }

            else
            {
                // DateTime ticks are 100 ns units, so dividing by TicksPerMillisecond gives the
                // elapsed milliseconds.
                ulong diff = ((ulong)System.DateTime.Now.Ticks) - lastChestOpen;
                ulong m = diff / System.TimeSpan.TicksPerMillisecond;

                float secondsLeft = (msToWait - m) / 1000.0f;

                string r = "";

                // Whole hours are removed and the rest is shown as minutes:seconds with two-digit
                // seconds. For example, 125.7 s left shows "2:05".
                secondsLeft -= ((int)secondsLeft / 3600) * 3600;

                r += ((int)secondsLeft / 60).ToString() + ":";
                r += ((int)secondsLeft % 60 < 10) ? "0" + ((int)secondsLeft % 60).ToString() : ((int)secondsLeft % 60).ToString();
                chestTimer.text = r;
            }
        }
    }

    private bool isClick = true;
    public void ChestClick()
    {
        // Starts only when isClick allows it, so taps during a countdown do nothing.
        if (isClick)
        {
            Show_Btn_Video();

            // The base wait comes from TimeChest, while TimeChestCurrent is reset to the full
            // 1800000 ms for the new countdown.
            msToWait = ulong.Parse(PlayerPrefs.GetString("TimeChest"));

            PlayerPrefs.SetInt("FistChest", 1);
            PlayerPrefs.Save();

            lockIg.SetActive(true);

            lastChestOpen = (ulong)System.DateTime.Now.Ticks;
            PlayerPrefs.SetString("LastChestOpenGift", lastChestOpen.ToString());
            PlayerPrefs.Save();

            PlayerPrefs.SetString("TimeChestCurrent", "1800000");
            PlayerPrefs.Save();

            // As in Set_Chest: the countdown runs and further taps are blocked until it ends.
            isClick = false;
            obj_Clock.SetActive(true);
            obj_Ig_Clock.SetActive(true);
        }
    }

    /// <summary>
    /// Besides returning the answer, switches the UI to the ready state and writes ChestReady = 1
    /// when the time is up. These side effects happen on every call that returns true.
    /// </summary>
    private bool IsChestReady()
    {
        ulong diff = ((ulong)System.DateTime.Now.Ticks) - lastChestOpen;
        ulong m = diff / System.TimeSpan.TicksPerMillisecond;

        float secondsLeft = (msToWait - m) / 1000.0f;

        if (secondsLeft < 0)
        {
            chestTimer.text = "Ready!";
            obj_Ig_Clock.SetActive(false);
            obj_Unlock_Stamina.SetActive(true);
            obj_Arrow.SetActive(true);
            lockIg.SetActive(false);

            PlayerPrefs.SetInt("ChestReady", 1);
            PlayerPrefs.Save();

            btn_WatchVideo6M.gameObject.SetActive(false);

            return true;
        }

        return false;
    }

    public void Btn_Get_Stamina()
    {
        // Grants stamina only when the chest is openable and ready, which the visible arrow shows.
        if (isClick && obj_Arrow.activeInHierarchy)
        {
            // When ManagerStart exists, the grant goes through it and the shop label is refreshed;
            // otherwise ShopCanvas handles the grant.
            if (ManagerStart.Instance)
            {
                ManagerStart.Instance.Set_Stamina(1, 200);
                ShopCanvas.Instance.text_Stanima_Shop.text = PlayerPrefs.GetInt("Stamina").ToString();
            }
            else
            {
                ShopCanvas.Instance.Set_Stamina(1, 200);
            }

            PlayerPrefs.SetInt("FistChest", 0);
            PlayerPrefs.Save();

            PlayerPrefs.SetInt("ChestReady", 0);
            PlayerPrefs.Save();

            obj_Arrow.SetActive(false);
            // Turning the effect off and then on restarts it even if it was already showing.
            obj_Ex_Stamina.SetActive(false);
            obj_Ex_Stamina.SetActive(true);

            lockIg.SetActive(true);
        }
    }

    public void Minus_Chest()
    {
        // 360000 ms is six minutes. It is taken from both the live wait and the saved one, so a
        // reload keeps the cut.
        msToWait -= 360000;

        PlayerPrefs.SetString("TimeChestCurrent", (ulong.Parse(PlayerPrefs.GetString("TimeChestCurrent")) - 360000).ToString()); 
        PlayerPrefs.Save();
    }

    public Button btn_Get;

    public Button btn_WatchVideo6M;

    public void WatchVideo6M()
    {
        // Does nothing if no ad is loaded.
        if (UnityAds.Instance.UnityAdsloaded())
        {
            FBAPI.Instance.PostEvent_String("_Video6M");

            UnityAds.Instance.ShowUnityADS(1);
        }
    }

    /// <summary>
    /// Hides the button and shortens the wait, then after 0.1 s arms the button to come back later.
    /// </summary>
    public void Success_Video_6M()
    {
        btn_WatchVideo6M.gameObject.SetActive(false);

        Minus_Chest();

        Invoke("Delay_W", 0.1f);
    }

    private void Delay_W()
    {
        // Sets how long before the button can reappear: 5 s if the chest is ready, otherwise 2 s.
        if (obj_Arrow.activeInHierarchy)
        {
            timeDelayVideo = 5f;
        }
        else
        {
            timeDelayVideo = 2f;
        }

        timeCountVideo = 0;
        isShowBtnVideo = true;
    }

    private bool isShowBtnVideo;
    private float timeCountVideo;
    private float timeDelayVideo = 1f;
 
    private void Show_Btn_WatchVideo6M()
    {
        // Runs only while a countdown is going, the chest is not ready, and the button is hidden
        // but armed.
        if (PlayerPrefs.GetInt("ChestReady") == 0 && !isClick && !btn_WatchVideo6M.gameObject.activeInHierarchy && isShowBtnVideo)
        {
            timeCountVideo += Time.deltaTime;

            if (timeCountVideo > timeDelayVideo)
            {
                timeCountVideo = 0;

                // If no ad is loaded, the timer restarts and the check repeats after each delay.
                // Once the button is shown, the delay returns to 1 s and the button stays until it
                // is used.
                if (UnityAds.Instance.UnityAdsloaded())
                {
                    timeDelayVideo = 1f;
                    btn_WatchVideo6M.gameObject.SetActive(true);
                    isShowBtnVideo = false;
                }
            }
        }
    }

    /// <summary>
    /// Rebinds the button to WatchVideo6M without duplicating the handler, and arms
    /// Show_Btn_WatchVideo6M.
    /// </summary>
    public void Show_Btn_Video()
    {
        btn_WatchVideo6M.onClick.RemoveAllListeners();
        btn_WatchVideo6M.onClick.AddListener(() =>
        {
            WatchVideo6M();
        });
        isShowBtnVideo = true;
    }
}
