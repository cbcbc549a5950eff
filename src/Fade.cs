/*
 * When called, scene index 12 marks the game as won and returns to the menu; any other scene goes
 * to the next level.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
    public void LoadMenu()
    {
        if (ManagerMaths.Instance.indexSence == 12)
        {
            PlayerPrefs.SetInt("EndWin", 1);
            PlayerPrefs.Save();
            ManagerCanvas.Instance.LoadMenu();
        }
        else
        {
            ManagerCanvas.Instance.NextLevel();
        }
    }
}
