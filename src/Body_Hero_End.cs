/*
 * Plays end-sequence sounds and music, and each method acts only while obj_Hero_Normal is inactive
 * in the hierarchy.
 */
using UnityEngine;

public class Body_Hero_End : MonoBehaviour
{
    public GameObject obj_Hero_Normal;

    public void Sound()
    {
        if (!obj_Hero_Normal.activeInHierarchy)
        {
            MusicManager.Instance.Glass_Shatter();
        }
    }

    public void Exposion_Sound()
    {
        if (!obj_Hero_Normal.activeInHierarchy)
        {
            MusicManager.Instance.Explosion_Binh_End();

            // Stops the intro background together with the explosion sound.
            MusicManager.Instance.Bg_Intro_Stop();
        }
    }

    public void Sound_Thank()
    {
        if (!obj_Hero_Normal.activeInHierarchy)
        {
            // Records the end and thank-you music states in PlayerPrefs before the end-game
            // background music starts.
            PlayerPrefs.SetInt("Music_End", 2);
            PlayerPrefs.Save();

            PlayerPrefs.SetInt("Music_Thank", 1);
            PlayerPrefs.Save();

            MusicManager.Instance.Bg_EndGame();
        }
    }

    public void Exposion_Electric()
    {
        if (!obj_Hero_Normal.activeInHierarchy)
        {
            MusicManager.Instance.Explosion_Electric();
        }
    }
}
