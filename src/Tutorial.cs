/*
 * Drives a scripted scene of hero animations, sounds and typed text, launched from Start, and
 * holds the map-selection and play-button logic for the tutorial menu. Progress lives in
 * PlayerPrefs: First_Unlock1 to 4 gate and mark maps, IndexSence stores the selected map, and the
 * Tutorial key holds a progress value, with 2 written by Set and 5 written near the end of
 * Set_Complete. Set_Btn_Play either hands off to ManagerStart's checkpoint panel or stops the
 * current background track and loads FadeMenu. Coroutines time each step with scaled
 * WaitForSeconds, and Update slides the background while isMoveBg is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    [Header("Map")]
    public Animator animPlayer;
    public Button btn1, btn2, btn3, btn4;
    public GameObject obj_Lock2, obj_Lock3, obj_Lock4;
    public GameObject obj_Eff1, obj_Destroy1, obj_Normal1;
    public GameObject obj_Eff2, obj_Destroy2, obj_Normal2;
    public GameObject obj_Eff3, obj_Destroy3, obj_Normal3;
    public GameObject obj_Eff4, obj_Destroy4, obj_Normal4;
    public GameObject selected1, selected2, selected3, selected4;
    public GameObject arrow_Menu;
    public Hero_UI hero_UI;
    public GameObject obj_Binh_Lanh;
    public GameObject obj_Binh_Vo;
    public GameObject obj_Destroy_Clock, obj_Normal_Clock;
    public GameObject eff_Boring, eff_Angry, eff_Like, eff_Clock_Destroy, eff_Binh;
    public GameObject obj_Arrow_Clock;
    public GameObject obj_Play, obj_Arrow_Play, obj_Selected_Clock;
    public GameObject obj_LockPlayMenu;
    public Button btnClock, btnPlayTutorial;

    /// <summary>
    /// Set once play is pressed, so Set_Tutorial stops showing the clock arrow again.
    /// </summary>
    bool isLoad;

    [Header("Background")]
    public Transform bg;
    public Transform point1, point2;
    /// <summary>
    /// Raised near the end of Set and cleared by Update once the background reaches point2.
    /// </summary>
    bool isMoveBg;
    /// <summary>
    /// Background travel in local units per second, scaled by Time.deltaTime.
    /// </summary>
    public float speed;

    [Header("Complete")]
    public GameObject btn_BackMenu;
    public GameObject btn_PlayMenu;
    public GameObject lock_Panel;

    public GameObject HeroUI;
    public GameObject HeroUI_Complete;
    public GameObject fade_Complete;

    public Animator anim_Hero_Complete;

    public GameObject obj_Binh_Anim;
    public MeshRenderer rend;
    public GameObject eff_Binh_Befoce;

    public GameObject obj_Help;
    public GameObject obj_Love;
    public GameObject obj_Menu_Complete;
    public GameObject obj_Menu_Normal;
    public GameObject obj_fly_Text;
    public GameObject obj_Btn_Rate;

    public Text text_99_Normal;

    public CanvasGroup canvasGroup_N1;

    /// <summary>
    /// Each Text receives the string with the same number below, typed in by Read_Text from
    /// Set_Complete; text99 pairs with t99.
    /// </summary>
    public Text text0, text1, text2, text3, text4, text5, text6, text7, text8, text99, text10, text9;

    string t0 = "Protect women, elderly and children";
    string t1 = "First thing ...........";
    string t2 = "YOU MUST SURVIVE";
    string t3 = "You saved that woman when she couldn’t";
    string t4 = "protect herself but could only hope.";
    string t5 = "In life, there are a lot of people that they are ";
    string t6 = "hurt but cannot help themselves.";
    string t7 = "No one spoke up to help them and they came";
    string t8 = "to death.";
    /// <summary>
    /// Rebuilt in Set_Complete from the stored AmountDie count before it is typed.
    /// </summary>
    string t99 = "You have died 122 times but you still";
    string t10 = "help them.";
    string t9 = "YOU ARE DESCENDANTS OF THE SUN";

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Set_Complete());
    }

    /// <summary>
    /// Any positive First_Unlock value hides the lock on the next map: First_Unlock1 opens map 2,
    /// through First_Unlock3 opening map 4; map 1 has no lock.
    /// </summary>
    void Check_Lock()
    {
        if (PlayerPrefs.GetInt("First_Unlock1") > 0)
        {
            obj_Lock2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock2") > 0)
        {
            obj_Lock3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock3") > 0)
        {
            obj_Lock4.SetActive(false);
        }
    }

    /// <summary>
    /// Each listener captures its own literal index, so the four buttons route to Choose_Map 1 to
    /// 4.
    /// </summary>
    void Set_Btn()
    {
        btn1.onClick.AddListener(delegate
        {
            Choose_Map(1);
        });
        btn2.onClick.AddListener(delegate
        {
            Choose_Map(2);
        });
        btn3.onClick.AddListener(delegate
        {
            Choose_Map(3);
        });
        btn4.onClick.AddListener(delegate
        {
            Choose_Map(4);
        });
    }

    /// <summary>
    /// Maps 2 to 4 ignore the click while their lock object is active. Otherwise all four
    /// highlights are cleared before one is shown, keeping a single selection, and the map number
    /// is saved as IndexSence. An index outside 1 to 4 changes nothing.
    /// </summary>
    void Choose_Map(int index)
    {
        switch (index)
        {
            case 1:
                selected1.SetActive(false);
                selected2.SetActive(false);
                selected3.SetActive(false);
                selected4.SetActive(false);

                selected1.SetActive(true);
                PlayerPrefs.SetInt("IndexSence", 1);
                PlayerPrefs.Save();
                break;
            case 2:
                if (obj_Lock2.activeInHierarchy)
                    return;
                selected1.SetActive(false);
                selected2.SetActive(false);
                selected3.SetActive(false);
                selected4.SetActive(false);

                selected2.SetActive(true);
                PlayerPrefs.SetInt("IndexSence", 2);
                PlayerPrefs.Save();
                break;
            case 3:
                if (obj_Lock3.activeInHierarchy)
                    return;
                selected1.SetActive(false);
                selected2.SetActive(false);
                selected3.SetActive(false);
                selected4.SetActive(false);

                selected3.SetActive(true);
                PlayerPrefs.SetInt("IndexSence", 3);
                PlayerPrefs.Save();
                break;
            case 4:
                if (obj_Lock4.activeInHierarchy)
                    return;
                selected1.SetActive(false);
                selected2.SetActive(false);
                selected3.SetActive(false);
                selected4.SetActive(false);

                selected4.SetActive(true);
                PlayerPrefs.SetInt("IndexSence", 4);
                PlayerPrefs.Save();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each First_Unlock key works as a state: 1 plays the swap once and advances to 2, 2 shows the
    /// destroyed look directly, and 0 leaves the normal look. Saving 2 right away stops the swap
    /// from repeating on the next visit. Afterwards a Tutorial value of 5 forces map 4; otherwise
    /// Check_Complete picks one.
    /// </summary>
    void Set_First_Unlock()
    {
        if (PlayerPrefs.GetInt("First_Unlock1") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff1, obj_Destroy1, obj_Normal1));
            PlayerPrefs.SetInt("First_Unlock1", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock1") == 2)
        {
            obj_Destroy1.SetActive(true);
            obj_Normal1.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock2") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff2, obj_Destroy2, obj_Normal2));
            PlayerPrefs.SetInt("First_Unlock2", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock2") == 2)
        {
            obj_Destroy2.SetActive(true);
            obj_Normal2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock3") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff3, obj_Destroy3, obj_Normal3));
            PlayerPrefs.SetInt("First_Unlock3", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock3") == 2)
        {
            obj_Destroy3.SetActive(true);
            obj_Normal3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("First_Unlock4") == 1)
        {
            StartCoroutine(Set_First_UL(obj_Eff4, obj_Destroy4, obj_Normal4));
            PlayerPrefs.SetInt("First_Unlock4", 2);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("First_Unlock4") == 2)
        {
            obj_Destroy4.SetActive(true);
            obj_Normal4.SetActive(false);
        }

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
    /// Swaps the normal object for its destroyed version at once, then ends after a 0.02 second
    /// wait.
    /// </summary>
    IEnumerator Set_First_UL(GameObject eff, GameObject destroy, GameObject normal)
    {
        destroy.SetActive(true);
        normal.SetActive(false);

        yield return new WaitForSeconds(0.02f);

    }

    /// <summary>
    /// Selects the first map, checking 1 to 4 in order, whose First_Unlock value is still 0; the
    /// check == 0 guards keep that first match. Example: First_Unlock1 = 2 and First_Unlock2 = 0
    /// give check 2, so map 2 is highlighted and saved. When no key is 0, every highlight stays off
    /// and IndexSence keeps its value.
    /// </summary>
    void Check_Complete()
    {
        int check = 0;

        if (PlayerPrefs.GetInt("First_Unlock1") == 0 && check == 0)
        {
            check = 1;
        }
        if (PlayerPrefs.GetInt("First_Unlock2") == 0 && check == 0)
        {
            check = 2;
        }
        if (PlayerPrefs.GetInt("First_Unlock3") == 0 && check == 0)
        {
            check = 3;
        }
        if (PlayerPrefs.GetInt("First_Unlock4") == 0 && check == 0)
        {
            check = 4;
        }

        selected1.SetActive(false);
        selected2.SetActive(false);
        selected3.SetActive(false);
        selected4.SetActive(false);

        if (check > 0)
        {
            switch (check)
            {
                case 1:
                    selected1.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 1);
                    PlayerPrefs.Save();
                    break;
                case 2:
                    selected2.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 2);
                    PlayerPrefs.Save();
                    break;
                case 3:
                    selected3.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 3);
                    PlayerPrefs.Save();
                    break;
                case 4:
                    selected4.SetActive(true);
                    PlayerPrefs.SetInt("IndexSence", 4);
                    PlayerPrefs.Save();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the tutorial play button, swaps the clock to its destroyed look, and stops intro music
    /// behind an explosion. It then steps the player animator through Index values and slides the
    /// background, with waits totalling about 14.25 seconds of scaled time. Near the end it saves
    /// IndexSence 5, starts menu music, enables hero_UI, and records Tutorial 2 and Music_Intro 1;
    /// Set_Btn_Play later reads Music_Intro to choose which track to stop.
    /// </summary>
    IEnumerator Set()
    {
        btnPlayTutorial.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);

        obj_Normal_Clock.SetActive(false);
        obj_Destroy_Clock.SetActive(true);

        yield return new WaitForSeconds(1f);
        eff_Binh.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        obj_Binh_Lanh.SetActive(false);
        MusicManager.Instance.Explosion_Binh();
        MusicManager.Instance.Bg_Intro_Stop();
        obj_Binh_Vo.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        eff_Boring.SetActive(false);
        animPlayer.SetInteger("Index", -1);

        yield return new WaitForSeconds(0.8f);
        animPlayer.SetInteger("Index", -3);

        yield return new WaitForSeconds(2.2f);
        animPlayer.SetInteger("Index", -5);

        yield return new WaitForSeconds(0.3f);
        eff_Like.SetActive(true);

        yield return new WaitForSeconds(1.2f);
        animPlayer.SetInteger("Index", -5);

        yield return new WaitForSeconds(0.5f);
        animPlayer.SetInteger("Index", -2);
        // From here Update moves the background toward point2 each frame.
        isMoveBg = true;

        yield return new WaitForSeconds(3.2f);
        PlayerPrefs.SetInt("IndexSence", 5);
        PlayerPrefs.Save();

        MusicManager.Instance.Bg_Menu();
        yield return new WaitForSeconds(1.8f);
        animPlayer.SetInteger("Index", -6);

        yield return new WaitForSeconds(0.3f);
        eff_Angry.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        hero_UI.enabled = true;

        PlayerPrefs.SetInt("Tutorial", 2);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("Music_Intro", 1);
        PlayerPrefs.Save();
        yield return new WaitForSeconds(2f);
        arrow_Menu.SetActive(true);

    }

    /// <summary>
    /// Shows the clock arrow only while the play arrow is not up and play has not been pressed.
    /// </summary>
    void Set_Tutorial()
    {
        if (!obj_Arrow_Play.activeInHierarchy && !isLoad)
        {
            obj_Arrow_Clock.SetActive(true);
        }

    }

    /// <summary>
    /// Must run before Set_Btn_Play can act, because that method returns while obj_LockPlayMenu is
    /// active; it also moves the guide arrow from the clock to the play button.
    /// </summary>
    public void Set_Btn_Choose()
    {
        obj_LockPlayMenu.SetActive(false);
        obj_Selected_Clock.SetActive(true);
        obj_Arrow_Clock.SetActive(false);
        obj_Play.SetActive(true);
        obj_Arrow_Play.SetActive(true);
    }

    public void Set_Btn_Play()
    {
        if (obj_LockPlayMenu.activeInHierarchy)
            return;

        obj_Play.SetActive(true);
        obj_Arrow_Play.SetActive(false);
        isLoad = true;

        // With a saved checkpoint the player goes to ManagerStart's panel instead of loading a
        // scene.
        if (ManagerStart.Instance.Check_Last_CheckPoint())
        {
            // Offers the video option when an ad is loaded, otherwise the stamina option.
            // RemoveAllListeners runs first so repeated presses do not stack handlers on the
            // shared OK button.
            if (UnityAds.Instance.UnityAdsloaded())
            {
                ManagerStart.Instance.obj_Stamina.SetActive(false);
                ManagerStart.Instance.obj_Video.SetActive(true);
                ManagerStart.Instance.btn_CheckPoin_Ok.onClick.RemoveAllListeners();
                ManagerStart.Instance.btn_CheckPoin_Ok.onClick.AddListener(delegate
                {
                    ManagerStart.Instance.Set_LastCheckPoint_Video();
                });
            }
            else
            {
                ManagerStart.Instance.obj_Stamina.SetActive(true);
                ManagerStart.Instance.obj_Video.SetActive(false);
                ManagerStart.Instance.btn_CheckPoin_Ok.onClick.RemoveAllListeners();
                ManagerStart.Instance.btn_CheckPoin_Ok.onClick.AddListener(delegate
                {
                    ManagerStart.Instance.Set_LastCheckPoint_Stamina();
                });
            }
            ManagerStart.Instance.pannel_Last_Check_Point.SetActive(true);
        }
        else
        {
            // Stops the track the flags point to, checked in this order: Music_Intro 0 or
            // Music_End 1 stop the intro track, Music_Thank 1 stops the end-game track, and
            // anything else stops the menu track.
            if (PlayerPrefs.GetInt("Music_Intro") == 0)
                MusicManager.Instance.Bg_Intro_Stop();
            else if (PlayerPrefs.GetInt("Music_End") == 1)
                MusicManager.Instance.Bg_Intro_Stop();
            else if (PlayerPrefs.GetInt("Music_Thank") == 1)
                MusicManager.Instance.Bg_EndGame_Stop();
            else
                MusicManager.Instance.Bg_Menu_Stop();
            ManagerStart.Instance.reset_TimeCheckPoint();
            SceneManager.LoadScene("FadeMenu");
        }
    }

    /// <summary>
    /// MoveTowards moves at most speed times deltaTime per frame and never overshoots point2;
    /// within 0.05 the slide ends.
    /// </summary>
    private void Update()
    {
        if (isMoveBg)
        {
            bg.localPosition = Vector2.MoveTowards(bg.localPosition, point2.localPosition, speed * Time.deltaTime);

            if (Vector2.Distance(bg.localPosition, point2.localPosition) < 0.05f)
                isMoveBg = false;
        }
    }

    /// <summary>
    /// Locks input with lock_Panel and hides the menu buttons for the whole sequence, and swaps in
    /// the completion hero UI. It then drives animator flags g1 to g4, a slow-motion beat, a fade
    /// and the typed lines, reopening the buttons only at the very end.
    /// </summary>
    IEnumerator Set_Complete()
    {
        lock_Panel.SetActive(true);
        btn_BackMenu.SetActive(false);
        btn_PlayMenu.SetActive(false);
        HeroUI.SetActive(false);
        HeroUI_Complete.SetActive(true);

        yield return new WaitForSeconds(1f);

        eff_Binh_Befoce.SetActive(true);
        MusicManager.Instance.Explosion_Binh();

        yield return new WaitForSeconds(0.1f);

        anim_Hero_Complete.SetBool("g1", true);

        yield return new WaitForSeconds(0.1f);
        anim_Hero_Complete.SetBool("g1", false);
        anim_Hero_Complete.SetBool("g2", true);

        yield return new WaitForSeconds(0.1f);
        // Moves this renderer onto the UI sorting layer.
        rend.sortingLayerName = "UI";
        obj_Binh_Anim.SetActive(false);

        yield return new WaitForSeconds(9.14f);
        obj_Help.SetActive(false);
        // Time.timeScale is global, so every scaled timer and animation slows too; the next 0.4
        // second wait lasts about 1.33 real seconds (0.4 / 0.3) before normal speed returns.
        Time.timeScale = 0.3f;

        yield return new WaitForSeconds(0.4f);
        Time.timeScale = 1f;
        fade_Complete.SetActive(true);

        yield return new WaitForSeconds(0.6f);

        obj_Menu_Complete.SetActive(true);
        obj_Menu_Normal.SetActive(false);
        anim_Hero_Complete.SetBool("g3", true);

        yield return new WaitForSeconds(8f);

        anim_Hero_Complete.SetBool("g4", true);

        yield return new WaitForSeconds(0.5f);

        obj_fly_Text.SetActive(true);
        // Read_Text runs as its own coroutine, so these waits only space out line starts and never
        // wait for typing to finish. t0 has 35 characters, about 1.4 seconds at 0.04 each, which
        // fits inside the 2 second gap.
        StartCoroutine(Read_Text(text0, t0));

        yield return new WaitForSeconds(2f);

        StartCoroutine(Read_Text(text1, t1));
        yield return new WaitForSeconds(1.8f);

        StartCoroutine(Read_Text(text2, t2));

        yield return new WaitForSeconds(2f);

        StartCoroutine(Read_Text(text3, t3));
        yield return new WaitForSeconds(2f);

        StartCoroutine(Read_Text(text4, t4));
        yield return new WaitForSeconds(3f);

        // Fifty steps of 0.02 lower canvasGroup_N1's alpha by 1.0 in total, over at least one
        // second, before the next line types.
        for (int i = 0; i < 50; i++)
        {
            yield return new WaitForSeconds(0.02f);
            canvasGroup_N1.alpha -= 0.02f;
        }

        StartCoroutine(Read_Text(text5, t5));

        yield return new WaitForSeconds(2.5f);

        StartCoroutine(Read_Text(text6, t6));
        yield return new WaitForSeconds(2f);

        StartCoroutine(Read_Text(text7, t7));
        yield return new WaitForSeconds(2.5f);

        StartCoroutine(Read_Text(text8, t8));
        yield return new WaitForSeconds(2f);

        t99 = "You have died " + PlayerPrefs.GetInt("AmountDie").ToString() + " times but you still";
        StartCoroutine(Read_Text(text99, t99));
        yield return new WaitForSeconds(2.5f);

        StartCoroutine(Read_Text(text10, t10));
        yield return new WaitForSeconds(2f);

        StartCoroutine(Read_Text(text9, t9));
        yield return new WaitForSeconds(3f);

        obj_Love.SetActive(true);
        yield return new WaitForSeconds(8f);

        obj_Btn_Rate.SetActive(true);
        // A Tutorial value of 5 is what Set_First_Unlock checks to select map 4 on a later visit.
        PlayerPrefs.SetInt("Tutorial", 5);
        PlayerPrefs.Save();
        yield return new WaitForSeconds(8f);

        // The buttons return only after the rate button has been shown for 8 more seconds.
        btn_BackMenu.SetActive(true);
        btn_PlayMenu.SetActive(true);
        lock_Panel.SetActive(false);

    }

    /// <summary>
    /// Writes the same death-count line into the static text at once, without typing.
    /// </summary>
    public void Set_T_99()
    {
        text_99_Normal.text = "You have died " + PlayerPrefs.GetInt("AmountDie").ToString() + " times but you still";
    }

    /// <summary>
    /// Appends one character every 0.04 scaled seconds to whatever the Text already holds, so the
    /// field must start empty to show only the sentence. A 49-character line such as t5 takes about
    /// 1.96 seconds.
    /// </summary>
    IEnumerator Read_Text(Text text, string sentence)
    {
        foreach (char leter in sentence)
        {
            text.text += leter;
            yield return new WaitForSeconds(0.04f);

        }
    }
}
