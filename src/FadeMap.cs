using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeMap : MonoBehaviour
{
    // Called by the fade animation's end event.
    public void LoadMap()
    {
        SceneManager.LoadScene("Map" + PlayerPrefs.GetInt("IndexSence").ToString());
    }
}
