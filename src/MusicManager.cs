/*
 * Keeps one audio hub alive across scene loads and gives each game sound its own play or stop
 * method, so other scripts call MusicManager.Instance instead of holding AudioSources. On Start it
 * gathers the AudioSources under two parent transforms into a music list and a sound list. It then
 * applies the saved on/off settings by setting their volume. Some effects pick a variant at
 * random, and death clips come from a shuffled queue, so each of the four plays once per round.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first MusicManager to run Awake; BodyPlayer and Tutorial reach audio through it.
    /// </summary>
    public static MusicManager Instance;

    public int vesion;
    /// <summary>
    /// Parents whose children feed the music and sound volume lists; each child is expected to
    /// carry an AudioSource.
    /// </summary>
    public Transform trans_Music, trans_Sound;

    public AudioSource bg_Start, bg_Menu, btn_Appear, btn_Play_Menu, btn_Play_Start;

    public AudioSource die1, die2, die3, die4;
    int count_Die;

    public AudioSource bg_GamePlay, bg_GamePlay2, bg_GamePlay3, bg_GamePlay4;
    public AudioSource laze_DisChot;

    int r_Foot;
    public List<AudioSource> foot = new List<AudioSource>();
    public AudioSource jump;
    public AudioSource land1, land2;
    int r_Land;

    public AudioSource laze_Gun;
    public AudioSource point_Win, woohoo;

    public AudioSource glass_Shatter1, glass_Shatter2, glass_Shatter3;

    public AudioSource explosion_Binh;

    public AudioSource bg_Intro;
    public AudioSource bg_EndGame;

    public AudioSource explosion_Binh_End;

    public AudioSource explosion_Electric;

    /// <summary>
    /// Filled once in Start; only sources in these lists respond to Set_Music and Set_Sound.
    /// </summary>
    List<AudioSource> list_Set_Music = new List<AudioSource>();
    List<AudioSource> list_Set_Sound = new List<AudioSource>();

    /// <summary>
    /// Scratch pool and shuffled queue of death clip indices 0 to 3, used by Set_List and Die.
    /// </summary>
    List<int> list_Die = new List<int>();
    List<int> list_Die_R = new List<int>();

    /// <summary>
    /// A later copy, such as one placed in a scene loaded afterwards, destroys its own GameObject
    /// at once, so only the first survives DontDestroyOnLoad.
    /// </summary>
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

    // Start is called before the first frame update
    void Start()
    {
        // Children are read in hierarchy order, and the lists are built only here, so sources
        // added under these parents later get no volume control.
        for (int i = 0; i < trans_Music.childCount; i++)
        {
            list_Set_Music.Add(trans_Music.GetChild(i).GetComponent<AudioSource>());
        }

        for (int j = 0; j < trans_Sound.childCount; j++)
        {
            list_Set_Sound.Add(trans_Sound.GetChild(j).GetComponent<AudioSource>());
        }

        // A stored 1 means music is on: ManagerStart seeds 1 and ManagerCanvas saves 0 for off.
        if (PlayerPrefs.GetInt("Music") == 1)
            Set_Music(false);
        else
            Set_Music(true);

        // Same rule as music: 1 is on, anything else is off.
        if (PlayerPrefs.GetInt("Sound") == 1)
            Set_Sound(false);
        else
            Set_Sound(true);
    }

    /// <summary>
    /// Takes isOff, so the saved value 1 (on) arrives as false; on sets volume 0.7 on every
    /// collected music source, off sets 0.
    /// </summary>
    public void Set_Music(bool isOff)
    {
        if (isOff)
        {
            for (int i = 0; i < list_Set_Music.Count; i++)
            {
                list_Set_Music[i].volume = 0;
            }
        }
        else
        {
            for (int i = 0; i < list_Set_Music.Count; i++)
            {
                list_Set_Music[i].volume = 0.7f;
            }
        }
    }

    /// <summary>
    /// Mirrors Set_Music, but on sets 0.8 for the sound list.
    /// </summary>
    public void Set_Sound(bool isOff)
    {
        if (isOff)
        {
            for (int i = 0; i < list_Set_Sound.Count; i++)
            {
                list_Set_Sound[i].volume = 0;
            }
        }
        else
        {
            for (int i = 0; i < list_Set_Sound.Count; i++)
            {
                list_Set_Sound[i].volume = 0.8f;
            }
        }
    }

    public void Bg_Start()
    {
        bg_Start.Play();
    }
    public void Bg_Start_Stop()
    {
        bg_Start.Stop();
    }

    public void Bg_Menu()
    {
        bg_Menu.Play();
    }

    public void Bg_Menu_Stop()
    {
        bg_Menu.Stop();
    }
    public void Btn_Appear()
    {
        btn_Appear.Play();
    }

    public void Btn_Play_Menu()
    {
        btn_Play_Menu.Play();
    }

    public void Btn_Play_Start()
    {
        btn_Play_Start.Play();
    }

    /// <summary>
    /// Builds a random permutation of 0 to 3 by drawing from a pool and removing each pick, which
    /// also empties the pool for the next call. Example: pool [0,1,2,3] and draw index 2 queue the
    /// value 2 and leave [0,1,3], until four values are queued.
    /// </summary>
    void Set_List()
    {
        for (int i = 0; i < 4; i++)
        {
            list_Die.Add(i);
        }

        for (int i = 0; i < 4; i++)
        {
            int ran = Random.Range(0, list_Die.Count);
            list_Die_R.Add(list_Die[ran]);
            list_Die.Remove(list_Die[ran]);
        }
    }

    /// <summary>
    /// Plays the clip at the front of the queue, drops it, and refills only when empty. A queue of
    /// [2,0,3,1] plays die3, die1, die4 and die2; the fifth call reshuffles, so the last clip of
    /// one round can open the next.
    /// </summary>
    public void Die(int type)
    {
        int r_Die = Random.Range(0, 4);
        if (list_Die_R.Count == 0)
            Set_List();

        switch (list_Die_R[0])
        {
            case 0:
                die1.Play();
                break;
            case 1:
                die2.Play();
                break;
            case 2:
                die3.Play();
                break;
            case 3:
                die4.Play();
                break;
            default:
                break;
        }
        list_Die_R.Remove(list_Die_R[0]);
    }

    public void Bg_GamePlay()
    {
        bg_GamePlay.Play();
    }
    public void Bg_GamePlay_Stop()
    {
        bg_GamePlay.Stop();
    }

    public void Bg_GamePlay2()
    {
        bg_GamePlay2.Play();
    }
    public void Bg_GamePlay_Stop2()
    {
        bg_GamePlay2.Stop();
    }

    public void Bg_GamePlay3()
    {
        bg_GamePlay3.Play();
    }
    public void Bg_GamePlay_Stop3()
    {
        bg_GamePlay3.Stop();
    }

    public void Bg_GamePlay4()
    {
        bg_GamePlay4.Play();
    }
    public void Bg_GamePlay_Stop4()
    {
        bg_GamePlay4.Stop();
    }

    public void Laze_DisChot()
    {
        laze_DisChot.Play();
    }

    /// <summary>
    /// Int Random.Range excludes its upper bound, so 1 to 3 is drawn and one of the first three
    /// foot entries plays; the list needs at least three sources.
    /// </summary>
    public void Foot()
    {
        r_Foot = Random.Range(1, 4);

        switch (r_Foot)
        {
            case 1:
                foot[0].Play();
                break;
            case 2:
                foot[1].Play();
                break;
            case 3:
                foot[2].Play();
                break;
            default:
                break;
        }
    }

    public void Jump()
    {
        jump.Play();
    }

    /// <summary>
    /// Draws 1 or 2 to pick land1 or land2, storing the roll in r_Foot.
    /// </summary>
    public void Land()
    {
        r_Foot = Random.Range(1, 3);

        if (r_Foot == 1)
            land1.Play();
        else
            land2.Play();
    }

    public void Laze_Gun()
    {
        laze_Gun.Play();
    }
    public void Point_Win()
    {
        point_Win.Play();
    }

    public void Woohoo()
    {
        woohoo.Play();
    }

    /// <summary>
    /// Draws 1 to 3, giving each shatter variant an equal chance.
    /// </summary>
    public void Glass_Shatter()
    {
        int ran = Random.Range(1, 4);

        switch (ran)
        {
            case 1:
                glass_Shatter1.Play();
                break;
            case 2:
                glass_Shatter2.Play();
                break;
            case 3:
                glass_Shatter3.Play();
                break;
            default:
                break;
        }
    }

    public void Explosion_Binh()
    {
        explosion_Binh.Play();
    }

    public void Bg_Intro()
    {
        bg_Intro.Play();
    }
    public void Bg_Intro_Stop()
    {
        bg_Intro.Stop();
    }

    public void Bg_EndGame()
    {
        bg_EndGame.Play();
    }

    public void Bg_EndGame_Stop()
    {
        bg_EndGame.Stop();
    }

    public void Explosion_Binh_End()
    {
        explosion_Binh_End.Play();
    }
    public void Explosion_Electric()
    {
        explosion_Electric.Play();
    }
}
