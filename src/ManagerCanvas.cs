/*
 * Runs the in-game canvas of a level scene as a singleton. Start wires the buttons and picks the
 * background track from ManagerMaths.Instance.indexSence, and the Load methods and NextLevel reset
 * Time.timeScale before changing scene. Stamina, the sound and music flags, stars, checkpoints and
 * the Revival flag are read and written here directly in PlayerPrefs. A death goes through
 * RevivalPanel(true), a 1.5-second timer polled from Update, and then the rate panel or the
 * revival panel. A win goes through Get_Star for the rating and Show_Panel_Win, whose coroutine
 * counts up the finish time in real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerCanvas : MonoBehaviour
{
    public static ManagerCanvas Instance;
    public GameObject lock_Control;

    public GameObject obj_Fade;

    public Clock clock;
    public GameObject obj_Revival;
    float timeCount;
    /// <summary>
    /// is_R arms the delayed revival flow. isLockRevival makes Btn_Revival ignore the OK button
    /// from the moment the revival or rate panel appears until Delay_Revival clears it.
    /// </summary>
    bool is_R, isLockRevival;
    float timeDelay = 1.5f;
    public Button btn_OK_Revival;

    public GameObject obj_Panel_Pause;
    public Button btn_Pause, btn_Menu, btn_Reload, btn_Continue;

    public GameObject obj_Enough_Stamina;
    public Button btn_Exit_Enough, btn_Free_Video, btn_Get_Shop;
    public Text text_Stamina;
    public GameObject obj_Shop, obj_Control, obj_Btn_Pause;
    //Sound
    public Transform transSound_Up, transSound_Down, transSound_Lerp, transSound_Right;
    bool isInSound;
    public Button btn_Sound, btn_Music;
    public GameObject off_Sound, off_Music;
    public DControlData dControlData;

    //RateMe
    public GameObject obj_Panel_RateMe;
    public Button btn_RateMe, btn_RateMe_Exit;

    //Win
    public GameObject obj_Panel_Win;
    public GameObject obj_Clock;
    public Text text_Clock_MiniSecond_Win, text_Clock_Second_Win;
    /// <summary>
    /// Rating handed to Show_Panel_Win and read by the coroutine only after the time count ends;
    /// any value other than 1 to 3 reveals no star.
    /// </summary>
    int star;
    public GameObject obj_Win_Play;
    public Transform trans_Bg_Contain;
    public GameObject obj_Star1, obj_Star2, obj_Star3;
    public Button btn_Next_Level;
    public Animator anim_Play_Small;
    public DTimeLevel dTimeLevel;
    public GameObject obj_Chest_Canvas;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        Set_Btn();
        Set_Btn_RateMe();
        btn_OK_Revival.onClick.AddListener(delegate () { Btn_Revival(); });
        btn_Sound.onClick.AddListener(delegate () { Set_Sound(); });
        btn_Music.onClick.AddListener(delegate () { Set_Music(); });
        btn_Next_Level.onClick.AddListener(delegate () { Set_Next_Level(); });

        Set_Start_Music_Sound();

        PlayerPrefs.SetInt("FirstOpen", 1);
        PlayerPrefs.Save();

        MusicManager.Instance.Bg_GamePlay_Stop();
        MusicManager.Instance.Bg_GamePlay_Stop2();
        MusicManager.Instance.Bg_GamePlay_Stop3();
        MusicManager.Instance.Bg_GamePlay_Stop4();

        // Levels 1 to 12 cycle through the four tracks, using the (indexSence − 1) mod 4 one:
        // level 7 gives 6 mod 4 = 2, the third track, Bg_GamePlay3. Any other value leaves all
        // tracks stopped.
        switch (ManagerMaths.Instance.indexSence)
        {
            case 1:
                MusicManager.Instance.Bg_GamePlay();
                break;
            case 2:
                MusicManager.Instance.Bg_GamePlay2();
                break;
            case 3:
                MusicManager.Instance.Bg_GamePlay3();
                break;
            case 4:
                MusicManager.Instance.Bg_GamePlay4();
                break;
            case 5:
                MusicManager.Instance.Bg_GamePlay();
                break;
            case 6:
                MusicManager.Instance.Bg_GamePlay2();
                break;
            case 7:
                MusicManager.Instance.Bg_GamePlay3();
                break;
            case 8:
                MusicManager.Instance.Bg_GamePlay4();
                break;
            case 9:
                MusicManager.Instance.Bg_GamePlay();
                break;
            case 10:
                MusicManager.Instance.Bg_GamePlay2();
                break;
            case 11:
                MusicManager.Instance.Bg_GamePlay3();
                break;
            case 12:
                MusicManager.Instance.Bg_GamePlay4();
                break;
            default:
                break;
        }


    }
    private void Update()
    {
        Delay_R();
    }
    public void Set_Lock_Control(bool enb)
    {
        if(enb)
        {
            lock_Control.SetActive(true);
        }
        else
        {
            lock_Control.SetActive(false);
        }
    }
    /// <summary>
    /// timeScale is reset because the pause panel sets it to 0 and the value carries over scene
    /// loads. Revival is cleared and the checkpoint key rewritten before the active scene reloads
    /// by name.
    /// </summary>
    public void LoadGame()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Revival", 0);
        PlayerPrefs.Save();
        Defaul_Checkpoint();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Fade()
    {
        obj_Fade.SetActive(true);
    }
    /// <summary>
    /// ShowFullBaner is called only when the Ads key is 0, which is also what GetInt returns for a
    /// missing key.
    /// </summary>
    public void LoadHome()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("Ads").Equals(0))
        {
            AdmodADS.Instance.ShowFullBaner(true);
        }
        SceneManager.LoadScene("Start");
    }
    /// <summary>
    /// Sets Menu to 1. On level 12, or when the Ads key is non-zero, Start loads at once; otherwise
    /// ShowFullBaner is called and the load is deferred 0.1 s through DelayAds_LoadMenu.
    /// </summary>
    public void LoadMenu()
    {
        // Must come before the Invoke below: Invoke runs on scaled time, so with timeScale still 0
        // from the pause panel the deferred load would never fire.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Menu", 1);
        PlayerPrefs.Save();
        if (!ManagerMaths.Instance.indexSence.Equals(12))
        {
            if (PlayerPrefs.GetInt("Ads").Equals(0))
            {
                Invoke("DelayAds_LoadMenu", 0.1f);
                AdmodADS.Instance.ShowFullBaner(true);
            }
            else
            {
                SceneManager.LoadScene("Start");
            }
        }
        else
        {
            SceneManager.LoadScene("Start");
        }
    }
    void DelayAds_LoadMenu()
    {
        SceneManager.LoadScene("Start");
    }
    /// <summary>
    /// From level 3 this saves IndexSence 4 and loads "Map4", the name format that
    /// ManagerMaths.Awake parses back into a number.
    /// </summary>
    public void NextLevel()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("IndexSence", ManagerMaths.Instance.indexSence + 1);
        PlayerPrefs.Save();

        string v_Name = "Map" + (ManagerMaths.Instance.indexSence + 1).ToString();
        SceneManager.LoadScene(v_Name);
    }
    /// <summary>
    /// true does not show the panel; it only arms Delay_R, which shows it after timeDelay. false
    /// hides the panel at once.
    /// </summary>
    public void RevivalPanel(bool enb)
    {
        if(enb)
        {
            is_R = true;
        }
        else
        {
            obj_Revival.SetActive(false);
        }
    }
    /// <summary>
    /// Counts Time.deltaTime, so the delay stalls while paused. Once timeCount passes 1.5 s it
    /// disarms itself and locks revival, then opens the rate panel or the revival panel.
    /// </summary>
    void Delay_R()
    {
        if(is_R)
        {
            timeCount += Time.deltaTime;
            if(timeCount > timeDelay)
            {
                timeCount = 0;
                is_R = false;
                isLockRevival = true;
                // Only an AmountDie of exactly 60 shows the rate panel; its buttons later call
                // Affter_RateMe, which opens the revival panel the same way as the else branch.
                if(PlayerPrefs.GetInt("AmountDie").Equals(60))
                {
                    Show_RateMe_GamePlay();
                }
                else
                {
                    Invoke("Delay_Revival", 0.8f);
                    obj_Revival.SetActive(true);
                }
            }
        }
    }
    void Affter_RateMe()
    {
        Invoke("Delay_Revival", 0.8f);
        obj_Revival.SetActive(true);
    }
    void Delay_Revival()
    {
        isLockRevival = false;
    }
    /// <summary>
    /// Below 5 stamina it opens the stamina panel whatever the lock state. Otherwise, once
    /// unlocked, it hides the panel, sets Revival to 1, restarts the clock, takes 5 stamina and
    /// reactivates the player; 7 stamina leaves 2, so the next attempt opens the stamina panel.
    /// </summary>
    public void Btn_Revival()
    {
        if(PlayerPrefs.GetInt("Stamina") < 5)
        {
            Check_Enough_Stamina();
        }
        else
        {
            if (!isLockRevival)
            {
                RevivalPanel(false);
                PlayerPrefs.SetInt("Revival", 1);
                PlayerPrefs.Save();
                clock.isStop = false;
                PlayerPrefs.SetInt("Stamina", PlayerPrefs.GetInt("Stamina") - 5);
                PlayerPrefs.Save();
                Player.Instance.gameObject.SetActive(true);
            }
        }
    }
    void Set_Btn()
    {
        btn_Pause.onClick.AddListener(delegate () { Pause_Panel(true); });

        btn_Reload.onClick.AddListener(delegate () { LoadGame(); });
        btn_Menu.onClick.AddListener(delegate () { LoadMenu(); });

        btn_Continue.onClick.AddListener(delegate () { Continue(); });

        btn_Exit_Enough.onClick.AddListener(delegate () { Exit_Enough(); });
        btn_Free_Video.onClick.AddListener(delegate () { Free_Video(); });
        btn_Get_Shop.onClick.AddListener(delegate () { GetShop(); });
    }
    /// <summary>
    /// timeScale 0 also freezes Delay_R and every Invoke. The win coroutine waits on real time and
    /// keeps running.
    /// </summary>
    public void Pause_Panel(bool enb)
    {
        if(enb)
        {
            Time.timeScale = 0;
            obj_Panel_Pause.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            obj_Panel_Pause.SetActive(false);
        }
    }
    void Continue()
    {
        Pause_Panel(false);
    }
    public void Check_Enough_Stamina()
    {
        text_Stamina.text = PlayerPrefs.GetInt("Stamina").ToString();
        obj_Enough_Stamina.SetActive(true);
    }
    public void Set_Text_Stamina()
    {
        text_Stamina.text = PlayerPrefs.GetInt("Stamina").ToString();
    }
    public void Exit_Enough()
    {
        obj_Enough_Stamina.SetActive(false);
    }
    public void Free_Video()
    {
        if (UnityAds.Instance.UnityAdsloaded())
        {
            UnityAds.Instance.ShowUnityADS(4);
        }
    }
    /// <summary>
    /// Adds 5 stamina, closes the stamina panel and retries Btn_Revival, so the reward is spent at
    /// once if revival is unlocked: 3 stamina becomes 8, then 3 again after the revive.
    /// </summary>
    public void Susccess_Free_Video()
    {
        PlayerPrefs.SetInt("Stamina", PlayerPrefs.GetInt("Stamina") + 5);
        PlayerPrefs.Save();
        Exit_Enough();
        Btn_Revival();
    }
    public void Upgrade_Text_Stamina()
    {
        text_Stamina.text = PlayerPrefs.GetInt("Stamina").ToString();
    }
    public void GetShop()
    {
        obj_Shop.gameObject.SetActive(true);
    }
    public void Set_Win_Lock()
    {
        obj_Control.SetActive(false);
    }
    /// <summary>
    /// Stores 1 under CheckPoint plus the level number. ManagerMaths.Start hides obj_Green on as
    /// many leading checkpoints as the stored value, so after a reload only the first checkpoint
    /// loses it.
    /// </summary>
    public void Defaul_Checkpoint()
    {
        string v_Name = "CheckPoint" + ManagerMaths.Instance.indexSence.ToString();
        PlayerPrefs.SetInt(v_Name, 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Strict rectangle test on world positions: x must lie between transSound_Lerp and
    /// transSound_Right, and y between transSound_Down and transSound_Up. A point exactly on an
    /// edge returns false.
    /// </summary>
    public bool Check_Position_Sound(Vector2 point)
    {
        isInSound = false;
        if(point.x < transSound_Right.position.x)
        {
            if(point.x > transSound_Lerp.position.x)
            {
                if(point.y < transSound_Up.position.y)
                {
                    if(point.y >  transSound_Down.position.y)
                    {
                        isInSound = true;
                    }    
                }    
            }    
        }
        return isInSound;
    }
    private void Set_Start_Music_Sound()
    {
        if (PlayerPrefs.GetInt("Music").Equals(0))
        {
            off_Music.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Sound").Equals(0))
        {
            off_Sound.SetActive(true);
        }
    }
    /// <summary>
    /// A stored 1 becomes 0, shows the off icon and passes true to MusicManager. Any other value,
    /// including a missing key, becomes 1, hides the icon and passes false. Set_Music does the same
    /// for Music.
    /// </summary>
    public void Set_Sound()
    {
        if (PlayerPrefs.GetInt("Sound").Equals(1))
        {
            off_Sound.SetActive(true);
            PlayerPrefs.SetInt("Sound", 0);
            PlayerPrefs.Save();
            MusicManager.Instance.Set_Sound(true);
        }
        else
        {
            off_Sound.SetActive(false);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.Save();
            MusicManager.Instance.Set_Sound(false);
        }
    }
    public void Set_Music()
    {
        if (PlayerPrefs.GetInt("Music").Equals(1))
        {
            off_Music.SetActive(true);
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.Save();
            MusicManager.Instance.Set_Music(true);
        }
        else
        {
            off_Music.SetActive(false);
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.Save();
            MusicManager.Instance.Set_Music(false);
        }
    }
    /// <summary>
    /// Opens the pause panel only when onApplicationPause_Off is false, the panel is not already
    /// open and the player is not dead.
    /// </summary>
    private void OnApplicationPause()
    {
        if(!dControlData.onApplicationPause_Off)
        {
            if (!obj_Panel_Pause.activeInHierarchy)
            {
                if(!Player.Instance.isDie)
                {
                    Pause_Panel(true);
                }
            }
        }
        
    }
    /// <summary>
    /// Both buttons close the rate panel and continue to the revival panel through Affter_RateMe;
    /// OK first calls FBAPI.Instance.Ratting.
    /// </summary>
    private void Set_Btn_RateMe()
    {
        btn_RateMe.onClick.AddListener(delegate () { OK_RateMe(); });
        btn_RateMe_Exit.onClick.AddListener(delegate () { Exit_RateMe(); });
    }
    void Exit_RateMe()
    {
        obj_Panel_RateMe.SetActive(false);
        Affter_RateMe();
    }
    void OK_RateMe()
    {
        FBAPI.Instance.Ratting();
        obj_Panel_RateMe.SetActive(false);
        Affter_RateMe();
    }
    public void Show_RateMe_GamePlay()
    {
        obj_Panel_RateMe.SetActive(true);
    }
    public void End_Win()
    {
        Set_Next_Level();
    }
    /// <summary>
    /// The count uses clock.minisecond and clock.second as they stand at this call.
    /// </summary>
    public void Show_Panel_Win(int star_Win)
    {
        obj_Control.SetActive(false);
        obj_Clock.SetActive(false);
        star = star_Win;
        StartCoroutine(Count_Time_Win(clock.minisecond, clock.second));
    }
    /// <summary>
    /// Shows this level's background child (level 1 uses child 0) and waits 0.9 s. Each 10-second
    /// step then flashes 20, 40, 60 in the MiniSecond text, 0.013 s apart, and adds 10 to the
    /// seconds text. For 37 s, second / 10 is 3, so the seconds show 10, 20 and 30, and then the
    /// real 37 and miniSecond are set. The stars follow 0.1 s apart, and obj_Win_Play comes last.
    /// </summary>
    IEnumerator Count_Time_Win(int miniSecond, int second)
    {
        trans_Bg_Contain.GetChild(ManagerMaths.Instance.indexSence - 1).gameObject.SetActive(true);
        obj_Panel_Win.SetActive(true);
        yield return new WaitForSecondsRealtime(0.9f);
        int v_S = second / 10;
        int v_M = 0, v_s = 0;
        for (int i = 0; i < v_S; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                yield return new WaitForSecondsRealtime(0.013f);
                v_M += 20;
                text_Clock_MiniSecond_Win.text = v_M.ToString();
            }
            v_M = 0;
            text_Clock_MiniSecond_Win.text = v_M.ToString();
            v_s += 10;
            text_Clock_Second_Win.text = v_s.ToString();
        }

        text_Clock_Second_Win.text = second.ToString();
        text_Clock_MiniSecond_Win.text = miniSecond.ToString();
        switch(star)
        {
            case 1:
                obj_Star1.SetActive(true);
                break;
            case 2:
                obj_Star1.SetActive(true);
                yield return new WaitForSecondsRealtime(0.1f);
                obj_Star2.SetActive(true);
                break;
            case 3:
                obj_Star1.SetActive(true);
                yield return new WaitForSecondsRealtime(0.1f);
                obj_Star2.SetActive(true);
                yield return new WaitForSecondsRealtime(0.1f);
                obj_Star3.SetActive(true);
                break;
            default:
                break;
        }
        obj_Win_Play.SetActive(true);
    }
    /// <summary>
    /// ShowFullBaner is skipped on level 1 and when the Ads key is non-zero. obj_Fade turns on 0.1
    /// s later; no scene is loaded here.
    /// </summary>
    public void Set_Next_Level()
    {
        MusicManager.Instance.Bg_GamePlay_Stop();
        MusicManager.Instance.Bg_GamePlay_Stop2();
        MusicManager.Instance.Bg_GamePlay_Stop3();
        MusicManager.Instance.Bg_GamePlay_Stop4();
        MusicManager.Instance.Btn_Play_Menu();
        anim_Play_Small.SetTrigger("Small");
        if (!ManagerMaths.Instance.indexSence.Equals(1) && PlayerPrefs.GetInt("Ads").Equals(0))
        {
            AdmodADS.Instance.ShowFullBaner(true);
        }
        Invoke("Delay_Ads_Next_Win", 0.1f);
    }
    void Delay_Ads_Next_Win()
    {
        obj_Fade.SetActive(true);
    }
    /// <summary>
    /// The target is the level's list_Time entry plus 5, compared with whole clock seconds. Under
    /// the target gives 3 stars, under target + 10 gives 2, under target + 15 gives 1, and anything
    /// else gives 0. With list_Time 30 the target is 35: 34 s gives 3, 40 s gives 2, 47 s gives 1
    /// and 50 s gives 0.
    /// </summary>
    public int Get_Star()
    {
        int v_Time = dTimeLevel.list_Time[ManagerMaths.Instance.indexSence - 1] + 5;
        int v_SecondTime = clock.second;   
        string v_Name = "Star" + ManagerMaths.Instance.indexSence.ToString();
        int v_StarWin = 0;
        // 3 stars are always written. 2 and 1 are written only when the saved rating is lower, and
        // 0 writes nothing, so a saved best is never lowered.
        if(v_SecondTime<v_Time)
        {
            PlayerPrefs.SetInt(v_Name, 3);
            PlayerPrefs.Save();
            v_StarWin = 3;
        }
        else if(v_SecondTime< v_Time + 10)
        {
            if (PlayerPrefs.GetInt(v_Name) < 2)
            {
                PlayerPrefs.SetInt(v_Name, 2);
                PlayerPrefs.Save();
            }
            v_StarWin = 2;
        }    
        else if(v_SecondTime< v_Time + 15)
        {
            if (PlayerPrefs.GetInt(v_Name) < 1)
            {
                PlayerPrefs.SetInt(v_Name, 1);
                PlayerPrefs.Save();
            }
            v_StarWin = 1;
        }    
        return v_StarWin;
    }
}
