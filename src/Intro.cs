using UnityEngine;

public class Intro : MonoBehaviour
{
    // Called by the intro animation's end event. The intro is only shown once.
    public void EndKey()
    {
        PlayerPrefs.SetInt("Tutorial_First", 1);
        PlayerPrefs.Save();

        gameObject.SetActive(false);
        ManagerStart.Instance.OkMenu();
    }
}
