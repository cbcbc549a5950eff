/*
 * Runs the start screen of the game and the map-selection screen that follows it, using
 * PlayerPrefs as the only store for progress, settings, timers and stamina. Awake seeds every key
 * that is missing, so Start and the button handlers can read keys without checking for them. Start
 * wires the buttons, refreshes the labels and locks, and can jump straight to the menu when the
 * Menu flag was left at 1. Panel changes go through the FadeMenu object: its type is set to 1 or 2
 * and the object is restarted, and it then calls back into OkMenu, OkStart or InMenu. Playing a
 * map either loads the FadeMenu scene at once or, when a checkpoint is saved, first offers a
 * choice between spending stamina and watching a video.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-wide singleton. Other scripts reach it through Instance, and several of its public methods
/// exist to be called back from fade, ad and animation code.
/// </summary>
public class ManagerStart : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is only valid for callers that run after this object's Awake.
    /// </summary>
    public static ManagerStart Instance;

    /// <summary>
    /// Only its reset flag is read here. When reset is true, Awake wipes all saved data on every
    /// launch.
    /// </summary>
    public DControlData dControlData;

    /// <summary>
    /// btn1 to btn4 pick maps 1 to 4, which Choose_Map stores as IndexSence 5 to 8.
    /// </summary>
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;

    /// <summary>
    /// Shared scratch field for building PlayerPrefs key names. Awake and several methods overwrite
    /// it, so it holds no value between calls.
    /// </summary>
    private string str; // check PlayerPref
    public ScrollSnapRect scrollSnapRect; // Đổi màn LV < 12. Tự động nhảy đến MenuSelectMap đã mở khóa.

    // Vị trí hiện báo Sao (Level đa đạt)
    public Transform point_Map1;
    public Transform point_Map2;
    public Transform point_Map3;
    public Transform point_Map4;

    // Panel
    public GameObject obj_Panel_Start;
    public GameObject obj_Panel_Menu;
    public GameObject obj_Panel_Shop;
    public GameObject obj_Panel_Menu_Select;
    public GameObject obj_Panel_Intro;

    // Button Panel
    public Button btn_Menu; // Chạy đến màn chơi
    public Button btn_Shop;
    public Button btn_Back_Menu; // Quay lại Màn hình chính
    public Button btn_Shop_Info; // Quảng cáo đến Shop
    public Button btn_Back_Menu_Select; // Quay lại màn hình chọn Map

    // Chuyển động ban đầu
    public Animator anim;
    /// <summary>
    /// Set to true by GoMenu so that repeated presses start the "Out" animation only once. It is
    /// cleared again only in the non-first-run branch of OkMenu.
    /// </summary>
    bool isClick_Btn_Start; // không dc nhấn nút đồng loạt.

    public Button btn_PlayMenu; // Button play.
    public Button btn_CheckPoin_Ok; // Ok (Click = use star)
    public Button btn_CheckPoin_Exit; // Exit (sét lại tùy chọn bắt đầu)
    // Pannel_LastCheckPoint(Start)
    public GameObject pannel_Last_Check_Point;
    public GameObject obj_Stamina;
    public GameObject obj_Video;

    /// <summary>
    /// Choose_Map reads whether these lock objects are visible in the hierarchy to decide if a map
    /// can be picked. Check_Lock hides each one once its unlock key is above zero.
    /// </summary>
    public GameObject obj_Lock2;
    public GameObject obj_Lock3;
    public GameObject obj_Lock4;

    public Text text_Room1;
    public Text text_Room2;
    public Text text_Room3;
    public Text text_Room4;
    public Text text_Room5;
    public Text text_Room6;
    public Text text_Room7;
    public Text text_Room8;
    public Text text_All_Room;

    public GameObject obj_Dot_All_Time;
    public GameObject obj_Dot;

    public Animator anim_FadeMenu;
    public GameObject obj_FadeMenu;

    public Text text_Stamina_Start; // Tường Stamina

    public Tutorial tutorial; // Các con trỏ
    public Hero_UI hero_UI; // Hero
    public GameObject obj_Back; // Back Tutorial
    public Body_HeroUI body_HeroUI; // UI Body Hero

    public GameObject obj_Btn_RateMe; // Button_Rate

    public GameObject obj_Text_Finish;
    public GameObject obj_Text_Fly;
    public GameObject obj_Bg_Complete;
    public Animator anim_Hero_Complete;
    public MeshRenderer rend;
    public GameObject obj_Eff1;
    public GameObject obj_Destroy1;
    public GameObject obj_Normal1;

    public GameObject obj_Eff2;
    public GameObject obj_Destroy2;
    public GameObject obj_Normal2;

    public GameObject obj_Eff3;
    public GameObject obj_Destroy3;
    public GameObject obj_Normal3;

    public GameObject obj_Eff4;
    public GameObject obj_Destroy4;
    public GameObject obj_Normal4;

    /// <summary>
    /// At most one of these is visible at a time: every path that selects a map hides all four
    /// before showing one.
    /// </summary>
    public GameObject selected1, selected2, selected3, selected4; // 4 Con Trỏ chọn map.

    public Button btn_LeaderBroad; // LeaderBoard
    public Button btn_Facebook; // Facebook
    public Button btn_Rating_Start;
    public Button btn_Rating_Menu;

    public GameObject obj_Chest_Canvas;

    /// <summary>
    /// Seeds defaults for every key that has no value yet, so existing progress is never
    /// overwritten unless the reset flag clears everything first. This must run before Start, which
    /// reads these keys without checking for them.
    /// </summary>
    void Awake()
    {
        Instance = this;

        // DeleteAll runs before the seeding below, so with reset on, every key comes back at its
        // default value.
        if(dControlData.reset == true)
            PlayerPrefs.DeleteAll();

        // Each HasKey guard writes a key only when it is absent, which leaves saved values from
        // earlier sessions untouched.
        if (PlayerPrefs.HasKey("EndWin") == false)
        {
            PlayerPrefs.SetInt("EndWin", 0);
            PlayerPrefs.Save();
        }

        if(PlayerPrefs.HasKey("UnlockLevel") == false)
        {
            PlayerPrefs.SetInt("UnlockLevel", 1);
            PlayerPrefs.Save();
        }

        // Per-level keys are numbered 1 to 12. For example, i = 0 produces "TimeRoom1" and i = 11
        // produces "TimeRoom12". Each is seeded with 99999999.
        for(int i = 0 ; i < 12 ; i ++)
        {
            str = "TimeRoom" + (i + 1).ToString(); // Check Sao từng Màn chơi.
            if(PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 99999999);
                PlayerPrefs.Save();
            }
        }

        for(int i = 0 ; i < 12 ; i ++)
        {
            str = "Star" + (i + 1).ToString(); // Check Sao từng Màn chơi.
            if(PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 0);
                PlayerPrefs.Save();
            }
        }

        if(PlayerPrefs.HasKey("BestTime") == false)
        {
            PlayerPrefs.SetInt("BestTime", 99999999);
            PlayerPrefs.Save();
        }

        if(PlayerPrefs.HasKey("Ads") == false)
        {
            PlayerPrefs.SetInt("Ads", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("Music") == false)
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("Sound") == false)
        {
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("AmountDie") == false)
        {
            PlayerPrefs.SetInt("AmountDie", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("Tutorial") == false)
        {
            PlayerPrefs.SetInt("Tutorial", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("Tutorial_First") == false)
        {
            PlayerPrefs.SetInt("Tutorial_First", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("Music_Intro") == false)
        {
            PlayerPrefs.SetInt("Music_Intro", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("Music_End") == false)
        {
            PlayerPrefs.SetInt("Music_End", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("Music_Thank") == false)
        {
            PlayerPrefs.SetInt("Music_Thank", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("FirstOpen") == false)
        {
            PlayerPrefs.SetInt("FirstOpen", 0);
            PlayerPrefs.Save();
        }


        // CheckPoint keys start at 1. Check_Last_CheckPoint treats only values above 1 as a saved
        // checkpoint.
        for(int i = 0 ; i < 12 ; i ++)
        {
            str = "CheckPoint" + (i + 1).ToString();
            if(PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 1);
                PlayerPrefs.Save();
            }
        }


        if(PlayerPrefs.HasKey("MiniSecond") == false)
        {
            PlayerPrefs.SetInt("MiniSecond", 0);
            PlayerPrefs.Save();
        }

        if(PlayerPrefs.HasKey("Second") == false)
        {
            PlayerPrefs.SetInt("Second", 0);
            PlayerPrefs.Save();
        }

        if(PlayerPrefs.HasKey("Menu") == false)
        {
            PlayerPrefs.SetInt("Menu", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("IndexSence") == false)
        {
            PlayerPrefs.SetInt("IndexSence", 1);
            PlayerPrefs.Save();
        }


        if (PlayerPrefs.HasKey("Revival") == false)
        {
            PlayerPrefs.SetInt("Revival", 0);
            PlayerPrefs.Save();
        }


        for (int i = 0; i < 12; i++)
        {
            str = "MiniSecond_Save" + (i + 1).ToString();
            if (PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 0);
                PlayerPrefs.Save();
            }
        }

        for (int i = 0; i < 12; i++)
        {
            str = "Second_Save" + (i + 1).ToString();
            if (PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 0);
                PlayerPrefs.Save();
            }
        }

        for (int i = 0; i < 12; i++)
        {
            str = "MiniSecond" + (i + 1).ToString();
            if (PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 0);
                PlayerPrefs.Save();
            }
        }

        for (int i = 0; i < 12; i++)
        {
            str = "Second" + (i + 1).ToString();
            if (PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 0);
                PlayerPrefs.Save();
            }
        }

        // Between this seeding step and the comparison below, "Day" always equals today's
        // day-of-year from GetDay once Awake ends.
        if (PlayerPrefs.HasKey("Day") == false)
        {
            PlayerPrefs.SetInt("Day", GetDay());
            PlayerPrefs.Save();
        }

        if(GetDay() != PlayerPrefs.GetInt("Day"))
        {
            PlayerPrefs.SetInt("Day", GetDay());
            PlayerPrefs.Save();
        }

        // New players start with 350 stamina. Resuming from a checkpoint with stamina costs 20 of
        // it.
        if (PlayerPrefs.HasKey("Stamina") == false)
        {
            PlayerPrefs.SetInt("Stamina", 350);
            PlayerPrefs.Save();
        }

        // First_Unlock keys drive the map locks and the selection logic. Check_Lock treats any
        // value above zero as unlocked, and Set_First_Unlock treats 1 and 2 as different steps.
        for (int i = 0; i < 12; i++)
        {
            str = "First_Unlock" + (i + 1).ToString();
            if (PlayerPrefs.HasKey(str) == false)
            {
                PlayerPrefs.SetInt(str, 0);
                PlayerPrefs.Save();
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The "Start" event is posted on every launch while FirstOpen is still 0. This method
        // never changes FirstOpen.
        if (PlayerPrefs.GetInt("FirstOpen") == 0)
        {
            FBAPI.Instance.PostEvent_String("Start");
        }


        // Listeners are added here, once per scene load. The checkpoint OK button is the only one
        // that is rebuilt later, in Play_Level.
        Set_Btn();
        Set_Btn_Panel();

        Set_Btn_CheckPoint();

        Set_Btn_API();


        btn_PlayMenu.onClick.AddListener(
            ()=>
            {
                Play_Level();
            }
        );

        // All four gameplay tracks are stopped, so no level music carries over into the start
        // screen.
        MusicManager.Instance.Bg_GamePlay_Stop();
        MusicManager.Instance.Bg_GamePlay_Stop2();
        MusicManager.Instance.Bg_GamePlay_Stop3();
        MusicManager.Instance.Bg_GamePlay_Stop4();

        Set_Text_Room();


        // The Menu flag is cleared before OkMenu runs, so the shortcut to the menu happens once
        // per time the flag is set to 1.
        if(PlayerPrefs.GetInt("Menu") == 1)
        {
            PlayerPrefs.SetInt("Menu", 0);
            PlayerPrefs.Save();
            OkMenu();
        }


        // Revival is forced back to 0 on every visit to this scene.
        PlayerPrefs.SetInt("Revival", 0);
        PlayerPrefs.Save();


        // Type 0 changes nothing and only refreshes the stamina label from the saved value.
        Set_Stamina(0, 0);


        // Check_Lock runs after everything else in Start, so the lock objects reflect the saved
        // unlock keys before the player can click a map button.
        Check_Lock();
    }

    /// <summary>
    /// Each closure passes a fixed map number from 1 to 4 to Choose_Map.
    /// </summary>
    private void Set_Btn()
    {
        btn1.onClick.AddListener(
            ()=>
            {
                Choose_Map(1);
            }
        );

        btn2.onClick.AddListener(
            ()=>
            {
                Choose_Map(2);
            }
        );

        btn3.onClick.AddListener(
            ()=>
            {
                Choose_Map(3);
            }
        );

        btn4.onClick.AddListener(
            ()=>
            {
                Choose_Map(4);
            }
        );
    }

    /// <summary>
    /// Map n is stored as IndexSence n + 4, so map 1 gives 5 and map 4 gives 8. Maps 2 to 4 ignore
    /// the click while their lock object is visible in the hierarchy. Map 1 has no lock check. Any
    /// index outside 1 to 4 does nothing.
    /// </summary>
    private void Choose_Map(int index)
    {
        switch(index)
        {
            case 1:
                selected1.SetActive(false);
                selected2.SetActive(false);
                selected3.SetActive(false);
                selected4.SetActive(false);
                selected1.SetActive(true);
                PlayerPrefs.SetInt("IndexSence", 5);
                PlayerPrefs.Save();
                break;
            case 2:
                // An empty branch means a click on a locked map leaves the current selection and
                // IndexSence unchanged.
                if (obj_Lock2.activeInHierarchy == true)
                {

                }
                else
                {
                    selected1.SetActive(false);
                    selected2.SetActive(false);
                    selected3.SetActive(false);
                    selected4.SetActive(false);
                    selected2.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 6);
                    PlayerPrefs.Save();
                }
                break;
            case 3:
                if (obj_Lock3.activeInHierarchy == true)
                {

                }
                else
                {
                    selected1.SetActive(false);
                    selected2.SetActive(false);
                    selected3.SetActive(false);
                    selected4.SetActive(false);
                    selected3.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 7);
                    PlayerPrefs.Save();
                }
                break;
            case 4:
                if (obj_Lock4.activeInHierarchy == true)
                {

                }
                else
                {
                    selected1.SetActive(false);
                    selected2.SetActive(false);
                    selected3.SetActive(false);
                    selected4.SetActive(false);
                    selected4.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 8);
                    PlayerPrefs.Save();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The shop and shop-info buttons both open the shop overlay. The two back buttons both return
    /// to the start panel through the fade.
    /// </summary>
    private void Set_Btn_Panel()
    {
        btn_Menu.onClick.AddListener(
            ()=>
            {
                GoMenu();
            }
        );

        btn_Shop.onClick.AddListener(
            ()=>
            {
                GoShop();
            }
        );

        btn_Shop_Info.onClick.AddListener(
            () =>
            {
                GoShop();
            }
        );

        btn_Back_Menu.onClick.AddListener(
            ()=>
            {
                BackMenu();
            }
        );

        btn_Back_Menu_Select.onClick.AddListener(
          () =>
          {
              BackMenu();
          }
      );
    }

    /// <summary>
    /// Starts the "Out" animation only for the first click. The panel change happens later, through
    /// EndKey_Btn_Start_Out and the fade.
    /// </summary>
    private void GoMenu()
    {
        if(isClick_Btn_Start == false)
        {
            isClick_Btn_Start = true;
            MusicManager.Instance.Btn_Play_Start();
            anim.SetBool("Out", true);
                       
        }
    }

    /// <summary>
    /// Type 1 makes the fade lead to the menu side. It is public so that code outside this class
    /// can call it once the start screen's exit finishes.
    /// </summary>
    public void EndKey_Btn_Start_Out()
    {
        obj_FadeMenu.GetComponent<FadeMenu>().type = 1;
        // Deactivating and then reactivating the object restarts its enable cycle, so the fade
        // plays again even if it was already active.
        obj_FadeMenu.SetActive(false);
        obj_FadeMenu.SetActive(true);
    }

    

    /// <summary>
    /// Opens the map menu. First it points the scroll snap at the page of the highest unlocked
    /// level, then it chooses which panel and background music to show.
    /// </summary>
    public void OkMenu()
    {
        // UnlockLevel is 1-based and pages are 0-based, capped at page 11. For example,
        // UnlockLevel 5 gives page 4, and 13 or more gives page 11.
        if (PlayerPrefs.GetInt("UnlockLevel") >= 13)
        {
            scrollSnapRect.startingPage = 11;
        }
        else
        {
            scrollSnapRect.startingPage = PlayerPrefs.GetInt("UnlockLevel") - 1;
        }

        MusicManager.Instance.Bg_Start_Stop();


        // While Tutorial_First is 0, the intro panel is shown on top of the map selection, no
        // music is started here, and isClick_Btn_Start is left set.
        if (PlayerPrefs.GetInt("Tutorial_First") == 0)
        {
            
            obj_Panel_Start.SetActive(false);
            obj_Panel_Intro.SetActive(true);
            obj_Panel_Menu_Select.SetActive(true);
        }
        else
        {
            // This order of checks picks the track. Music_Intro at 0 or Music_End at 1 plays the
            // intro track, Music_Thank at 1 plays the end-game track, and any other combination
            // plays the menu track. The stop calls elsewhere in this class follow the same order,
            // so they stop the matching track.
            if (PlayerPrefs.GetInt("Music_Intro") == 0)
            {
                MusicManager.Instance.Bg_Intro();
            }
            else if (PlayerPrefs.GetInt("Music_End") == 1)
            {
                MusicManager.Instance.Bg_Intro();
            }
            else if(PlayerPrefs.GetInt("Music_Thank") == 1)
            {
                MusicManager.Instance.Bg_EndGame();
            }
            else
            {
                MusicManager.Instance.Bg_Menu();
            }


            isClick_Btn_Start = false;


            // EndWin set to 1 is consumed here and sends the player into the tutorial menu instead
            // of the plain map selection.
            if (PlayerPrefs.GetInt("EndWin") == 1)
            {
                PlayerPrefs.SetInt("EndWin", 0);
                PlayerPrefs.Save();

                Check_Tutorial();
                
            }
            else
            {
                obj_Panel_Start.SetActive(false);
                obj_Panel_Menu_Select.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Type 2 makes the fade lead back to the start panel, which it opens by calling OkStart.
    /// </summary>
    private void GoStart()
    {
        obj_FadeMenu.GetComponent<FadeMenu>().type = 2;
        obj_FadeMenu.SetActive(false);
        obj_FadeMenu.SetActive(true);
    }

    /// <summary>
    /// Stops whichever background track OkMenu chose, using the same order of flag checks, and then
    /// shows only the start panel.
    /// </summary>
    public void OkStart()
    {
        if (PlayerPrefs.GetInt("Music_Intro") == 0)
        {
            MusicManager.Instance.Bg_Intro_Stop();
        }
        else if (PlayerPrefs.GetInt("Music_End") == 1)
        {
            MusicManager.Instance.Bg_Intro_Stop();
        }
        else if (PlayerPrefs.GetInt("Music_Thank") == 1)
        {
            MusicManager.Instance.Bg_EndGame_Stop();
        }
        else
        {
            MusicManager.Instance.Bg_Menu_Stop();
        }

        obj_Panel_Menu.SetActive(false);
        obj_Panel_Menu_Select.SetActive(false);
        obj_Panel_Start.SetActive(true);
    }

    /// <summary>
    /// Back from both the shop and the map selection goes through the fade to the start panel.
    /// </summary>
    private void BackMenu()
    {
       
        GoStart();

       
    }

    /// <summary>
    /// Only opens the shop overlay. The panel underneath stays active.
    /// </summary>
    private void GoShop()
    {
        obj_Panel_Shop.SetActive(true);
    }


    /// <summary>
    /// When the selected map has a saved checkpoint, shows the checkpoint panel instead of loading.
    /// Otherwise it stops the menu music, clears the saved times for this map and loads the
    /// FadeMenu scene.
    /// </summary>
    public void Play_Level()
    {
        if (Check_Last_CheckPoint() == true)
        {
            // The panel offers the video option when an ad is loaded and the stamina option
            // otherwise, so the OK button triggers only the option that is currently visible.
            if (UnityAds.Instance.UnityAdsloaded() == true)
            {
                obj_Stamina.SetActive(false);
                obj_Video.SetActive(true);
                // Listeners are cleared first, because this can run many times per scene and each
                // call would otherwise stack another handler on OK.
                btn_CheckPoin_Ok.onClick.RemoveAllListeners();
                btn_CheckPoin_Ok.onClick.AddListener(
                    () =>
                    {
                        Set_LastCheckPoint_Video();
                    }
                );
            }
            else
            {
                obj_Stamina.SetActive(true);
                obj_Video.SetActive(false);
                btn_CheckPoin_Ok.onClick.RemoveAllListeners();
                btn_CheckPoin_Ok.onClick.AddListener(
                    () =>
                    {
                        Set_LastCheckPoint_Stamina();
                    }
                );
            }
            pannel_Last_Check_Point.SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("Music_Intro") == 0)
            {
                MusicManager.Instance.Bg_Intro_Stop();
            }
            else if (PlayerPrefs.GetInt("Music_End") == 1)
            {
                MusicManager.Instance.Bg_Intro_Stop();
            }
            else if (PlayerPrefs.GetInt("Music_Thank") == 1)
            {
                MusicManager.Instance.Bg_EndGame_Stop();
            }
            else
            {
                MusicManager.Instance.Bg_Menu_Stop();
            }
            // A fresh start clears Second_Save and MiniSecond_Save for the current map but leaves
            // its CheckPoint value as it is.
            reset_TimeCheckPoint();
            SceneManager.LoadScene("FadeMenu");
        }
    }

    /// <summary>
    /// Builds both key names from IndexSence. For example, IndexSence 6 resets Second_Save6 and
    /// MiniSecond_Save6 to 0.
    /// </summary>
    public void reset_TimeCheckPoint()
    {
        str = "Second_Save" + PlayerPrefs.GetInt("IndexSence").ToString();
        string str2 = "MiniSecond_Save" + PlayerPrefs.GetInt("IndexSence").ToString();

        PlayerPrefs.SetInt(str, 0);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt(str2, 0);
        PlayerPrefs.Save();

    }

    private void Set_Btn_CheckPoint()
    {
        btn_CheckPoin_Exit.onClick.AddListener(
            ()=>
            {
                Set_Exit_LastCheckPoint();
            }
        );
    }

    /// <summary>
    /// Exit on the checkpoint panel discards the checkpoint. It zeroes both saved timers and sets
    /// CheckPoint back to 1 for the current map, then stops the music and loads the FadeMenu scene.
    /// </summary>
    private void Set_Exit_LastCheckPoint()
    {
        str = "Second_Save" + PlayerPrefs.GetInt("IndexSence").ToString();
        string str2 = "MiniSecond_Save" + PlayerPrefs.GetInt("IndexSence").ToString();
        string str3 = "CheckPoint" + PlayerPrefs.GetInt("IndexSence").ToString();

        PlayerPrefs.SetInt(str, 0);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt(str2, 0);
        PlayerPrefs.Save();

        // Setting the value back to 1 makes Check_Last_CheckPoint return false for this map from
        // now on.
        PlayerPrefs.SetInt(str3, 1);
        PlayerPrefs.Save();

        if (PlayerPrefs.GetInt("Music_Intro") == 0)
        {
            MusicManager.Instance.Bg_Intro_Stop();
        }
        else if (PlayerPrefs.GetInt("Music_End") == 1)
        {
            MusicManager.Instance.Bg_Intro_Stop();
        }
        else if (PlayerPrefs.GetInt("Music_Thank") == 1)
        {
            MusicManager.Instance.Bg_EndGame_Stop();
        }
        else
        {
            MusicManager.Instance.Bg_Menu_Stop();
        }

        SceneManager.LoadScene("FadeMenu");
    }

    /// <summary>
    /// Each lock is hidden when the unlock key of the map before it is above zero. First_Unlock5
    /// unlocks map 2, First_Unlock6 unlocks map 3, and First_Unlock7 unlocks map 4.
    /// </summary>
    private void Check_Lock()
    {
        if(PlayerPrefs.GetInt("First_Unlock5") > 0)
        {
            obj_Lock2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock6") > 0)
        {
            obj_Lock3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock7") > 0)
        {
            obj_Lock4.SetActive(false);
        }
    }

    /// <summary>
    /// Resuming costs 20 stamina. Below 20 it opens the shop and keeps the checkpoint panel open.
    /// Otherwise it stops the music and deducts the cost before loading.
    /// </summary>
    public void Set_LastCheckPoint_Stamina()
    {
        if(PlayerPrefs.GetInt("Stamina") < 20)
        {
            GoShop();
        }
        else
        {
            if (PlayerPrefs.GetInt("Music_Intro") == 0)
            {
                MusicManager.Instance.Bg_Intro_Stop();
            }
            else if (PlayerPrefs.GetInt("Music_End") == 1)
            {
                MusicManager.Instance.Bg_Intro_Stop();
            }
            else if (PlayerPrefs.GetInt("Music_Thank") == 1)
            {
                MusicManager.Instance.Bg_EndGame_Stop();
            }
            else
            {
                MusicManager.Instance.Bg_Menu_Stop();
            }
            // For example, a stamina of 350 becomes 330 here.
            PlayerPrefs.SetInt("Stamina", PlayerPrefs.GetInt("Stamina") - 20);
            PlayerPrefs.Save();

            SceneManager.LoadScene("FadeMenu");
        }
    }

    /// <summary>
    /// Only starts the ad. The resume itself is carried out by Success_Video_CheckPoint.
    /// </summary>
    public void Set_LastCheckPoint_Video()
    {
        UnityAds.Instance.ShowUnityADS(3); // 3  là set_LastCheckPoint_Video()
    }

    /// <summary>
    /// Completes the video route. It stops the current background track, plays the menu button
    /// sound, closes the checkpoint panel and loads the FadeMenu scene without touching stamina or
    /// the saved checkpoint.
    /// </summary>
    public void Success_Video_CheckPoint()
    {
        if (PlayerPrefs.GetInt("Music_Intro") == 0)
        {
            MusicManager.Instance.Bg_Intro_Stop();
        }
        else if (PlayerPrefs.GetInt("Music_End") == 1)
        {
            MusicManager.Instance.Bg_Intro_Stop();
        }
        else if (PlayerPrefs.GetInt("Music_Thank") == 1)
        {
            MusicManager.Instance.Bg_EndGame_Stop();
        }
        else
        {
            MusicManager.Instance.Bg_Menu_Stop();
        }
        MusicManager.Instance.Btn_Play_Menu();
        pannel_Last_Check_Point.SetActive(false);
        SceneManager.LoadScene("FadeMenu");
    }

    /// <summary>
    /// Returns true only when CheckPoint for the current IndexSence is above 1. The seeded value 1
    /// and any lower value both count as no checkpoint.
    /// </summary>
    public bool Check_Last_CheckPoint()
    {
        bool check = false;

        // This local str shadows the shared field, so this call leaves the field unchanged.
        string str = "CheckPoint" + PlayerPrefs.GetInt("IndexSence").ToString();

        if(PlayerPrefs.GetInt(str) > 1)
        {
            check = true;
        }
        else
        {
            check = false;
        }

        return check;
    }

    /// <summary>
    /// Shows the total time only after First_Unlock12 is above zero. Otherwise the total label
    /// keeps whatever state it has in the scene.
    /// </summary>
    private void Set_Text_Room()
    {
        if (PlayerPrefs.GetInt("First_Unlock12") > 0)
        {
            int second = 0;
            int miniSecond = 0;

            // Adds up Second1 to Second12 and MiniSecond1 to MiniSecond12 across all 12 levels.
            for (int i = 0; i < 12; i++)
            {
                string str1 = "Second" + (i + 1).ToString();
                string str2 = "MiniSecond" + (i + 1).ToString();

                second += PlayerPrefs.GetInt(str1);
                miniSecond += PlayerPrefs.GetInt(str2);
            }


            // Whole minutes of the MiniSecond total are carried into seconds using integer
            // division. For example, 130 MiniSecond and 100 Second give a surplus of 2, so Second
            // becomes 102 and MiniSecond becomes 10. Only the Second total is displayed.
            int surplus = miniSecond / 60;
            second += surplus;
            miniSecond -= surplus * 60;

            Set_Value_Text(text_All_Room, second);
        }
    }

    /// <summary>
    /// Writes the value as a plain integer, hides obj_Dot and makes the label visible.
    /// </summary>
    private void Set_Value_Text(Text text, int second)
    {
        text.text = second.ToString();
        obj_Dot.SetActive(false);
        text.gameObject.SetActive(true);
    }

    /// <summary>
    /// Public and called from outside this class. It hides the fade overlay once the menu is
    /// showing.
    /// </summary>
    public void InMenu()
    {
        obj_FadeMenu.SetActive(false);
    }

    /// <summary>
    /// Type 1 adds value to the saved stamina and type 2 subtracts it. Any other type leaves it
    /// unchanged. Every call ends by refreshing the start-screen label from PlayerPrefs.
    /// </summary>
    public void Set_Stamina(int type, int value)
    {
        switch (type)
        {
            case 1:
                PlayerPrefs.SetInt("Stamina", PlayerPrefs.GetInt("Stamina") + value);
                PlayerPrefs.Save();
                break;
            case 2:
                PlayerPrefs.SetInt("Stamina", PlayerPrefs.GetInt("Stamina") - value);
                PlayerPrefs.Save();
                break;
            default:
                break;
        }

        text_Stamina_Start.text = PlayerPrefs.GetInt("Stamina").ToString();
    }

    //test
    public void Button_Minus_Test()
    {
        // Subtracts 100 through the type 2 branch. For example, 350 becomes 250.
        Set_Stamina(2, 100);
    }

    /// <summary>
    /// Returns today's day of the year from the local clock. Awake compares it against the stored
    /// "Day".
    /// </summary>
    public int GetDay()
    {
        return CalculateDay(System.DateTime.Now.Day, System.DateTime.Now.Month, System.DateTime.Now.Year);
    }

    /// <summary>
    /// Converts a date to its day of the year by adding the day of the month to a fixed count of
    /// days before the month. For example, 15 March gives 59 + 15 = 74, or 75 when the year is
    /// divisible by 4.
    /// </summary>
    public int CalculateDay(int day, int month, int year)
    {
        int today = 0;

        switch (month)
        {
            case 1:
                today = day;
                break;
            case 2:
                today = 31 + day;
                break;
            case 3:
                today = 59 + day;
                break;
            case 4:
                today = 90 + day;
                break;
            case 5:
                today = 120 + day;
                break;
            case 6:
                today = 151 + day;
                break;
            case 7:
                today = 181 + day;
                break;
            case 8:
                today = 212 + day;
                break;
            case 9:
                today = 243 + day;
                break;
            case 10:
                today = 273 + day;
                break;
            case 11:
                today = 304 + day;
                break;
            case 12:
                today = 334 + day;
                break;
            // A month outside 1 to 12 leaves today at 0 before the leap-year step.
            default:
                break;
        }

        // Kiểm tra năm nhuận (Sau ngày 28/02 cho đến 31/12 mới cần cộng thêm).
        if ((year % 4 == 0) && month > 2)
        {
            today++;
        }
        return today; // Kết quả là số ngày thứ mấy trong Năm.
    }

    /// <summary>
    /// Shows the menu panel alone and starts the tutorial pointer. It places tutorial.bg at point2
    /// and enables the Tutorial component, which turns on its per-frame callbacks.
    /// </summary>
    public void Check_Tutorial()
    {
        obj_Panel_Start.SetActive(false);
        obj_Panel_Menu_Select.SetActive(false);
        obj_Panel_Menu.SetActive(true);
        tutorial.obj_Binh_Anim.SetActive(true); // On Binh
        tutorial.bg.localPosition = tutorial.point2.localPosition;
        tutorial.enabled = true;
    }

    /// <summary>
    /// Handles each of First_Unlock5 to First_Unlock8 separately. At 1, it plays the switch to the
    /// destroyed look once and stores 2. At 2, it sets the destroyed look directly. At 0, it leaves
    /// the object unchanged.
    /// </summary>
    private void Set_First_Unlock()
    {
        // Saving 2 right after starting the coroutine means the one-time branch runs only once,
        // even if the scene reloads before the wait ends.
        if (PlayerPrefs.GetInt("First_Unlock5") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff1, obj_Destroy1, obj_Normal1));
            PlayerPrefs.SetInt("First_Unlock5", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock5") == 2)
        {
            obj_Destroy1.SetActive(true);
            obj_Normal1.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock6") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff2, obj_Destroy2, obj_Normal2));
            PlayerPrefs.SetInt("First_Unlock6", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock6") == 2)
        {
            obj_Destroy2.SetActive(true);
            obj_Normal2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock7") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff3, obj_Destroy3, obj_Normal3));
            PlayerPrefs.SetInt("First_Unlock7", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock7") == 2)
        {
            obj_Destroy3.SetActive(true);
            obj_Normal3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock8") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff4, obj_Destroy4, obj_Normal4));
            PlayerPrefs.SetInt("First_Unlock8", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock8") == 2)
        {
            obj_Destroy4.SetActive(true);
            obj_Normal4.SetActive(false);
        }

        // Tutorial step 5 selects the fourth marker with IndexSence 4. Any other step lets
        // Check_Complete choose the marker.
        if (PlayerPrefs.GetInt("Tutorial") == 5)
        {
            selected1.SetActive(false);
            selected2.SetActive(false);
            selected3.SetActive(false);
            selected4.SetActive(false);
            PlayerPrefs.SetInt("IndexSence", 4);
            PlayerPrefs.Save();
            selected4.SetActive(true);
        }
        else
        {
            Check_Complete();
        }
    }

    /// <summary>
    /// Swaps the normal object for the destroyed one at once, then waits 0.02 seconds before the
    /// coroutine ends.
    /// </summary>
    private IEnumerator Set_First_UL(GameObject eff, GameObject destroy, GameObject normal)
    {
        destroy.SetActive(true);
        normal.SetActive(false);
        yield return new WaitForSeconds(0.02f);
    }

    /// <summary>
    /// Selects the first map, in order 1 to 4, whose First_Unlock key (5 to 8) is still 0. When
    /// none is still 0, it marks the tutorial as step 4.
    /// </summary>
    private void Check_Complete()
    {
        int index = 0;

        // The index == 0 guard keeps the earliest match. For example, if keys 5 and 6 are nonzero
        // and 7 is 0, index becomes 3, which selects marker 3 with IndexSence 7 even when key 8 is
        // also 0.
        if (PlayerPrefs.GetInt("First_Unlock5") == 0 && index == 0)
        {
            index = 1;
        }

        if (PlayerPrefs.GetInt("First_Unlock6") == 0 && index == 0)
        {
            index = 2;
        }

        if (PlayerPrefs.GetInt("First_Unlock7") == 0 && index == 0)
        {
            index = 3;
        }

        if (PlayerPrefs.GetInt("First_Unlock8") == 0 && index == 0)
        {
            index = 4;
        }

        // All markers are cleared first, so at most one is shown, and none when every map has been
        // unlocked.
        selected1.SetActive(false);
        selected2.SetActive(false);
        selected3.SetActive(false);
        selected4.SetActive(false);

        if (index > 0)
        {
            switch(index)
            {
                case 1:
                    selected1.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 5);
                    PlayerPrefs.Save();
                    break;
                case 2:
                    selected2.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 6);
                    PlayerPrefs.Save();
                    break;
                case 3:
                    selected3.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 7);
                    PlayerPrefs.Save();
                    break;
                case 4:
                    selected4.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 8);
                    PlayerPrefs.Save();
                    break;
                default:
                    break;
            }
        }
        else
        {
            //Complete Tutorial, Just go...
            PlayerPrefs.SetInt("Tutorial", 4);
            // Reached only when all four First_Unlock keys from 5 to 8 are nonzero.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Both rating buttons share one handler, and each social button forwards to a singleton
    /// defined elsewhere.
    /// </summary>
    private void Set_Btn_API()
    {
        btn_LeaderBroad.onClick.AddListener(
            ()=>
            {
                Show_LeaderBroad();
            }
        );

        btn_Facebook.onClick.AddListener(
            ()=>
            {
                Share_FaceBook();
            }
        );
        btn_Rating_Start.onClick.AddListener(
          () =>
          {
              Ratting();
          }
        );
        btn_Rating_Menu.onClick.AddListener(
          () =>
          {
              Ratting();
          }
        );
    }

    /// <summary>
    /// Opens the leaderboard screen through the LeaderboardAndroid singleton.
    /// </summary>
    public void Show_LeaderBroad()
    {
        LeaderboardAndroid.Instance.ShowLeaderboardsUI();
    }

    /// <summary>
    /// Passes the share request to FBAPI.Instance.
    /// </summary>
    public void Share_FaceBook()
    {
        FBAPI.Instance.OnClickShare();
    }

    /// <summary>
    /// Passes the rating request to FBAPI.Instance, for both the start-screen and the menu button.
    /// </summary>
    public void Ratting()
    {
        FBAPI.Instance.Ratting();
    }
}
