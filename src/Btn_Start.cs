/*
 * Forwards the end of the start button's exit to ManagerStart and plays the button's appear sound,
 * starting the start-screen music 0.7 seconds later.
 */
using UnityEngine;

public class Btn_Start : MonoBehaviour
{
    public void EndKey()
    {
        ManagerStart.Instance.EndKey_Btn_Start_Out();
    }

    public void Sound_Appear()
    {
        MusicManager.Instance.Btn_Appear();

        // Invoke looks the method up by its name, so renaming Delay_Bg_Start would break this
        // call.
        Invoke("Delay_Bg_Start", 0.7f);
    }

    private void Delay_Bg_Start()
    {
        MusicManager.Instance.Bg_Start();
    }
}
