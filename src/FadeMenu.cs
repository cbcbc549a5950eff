/*
 * Forwards a menu fade to ManagerStart: type 1 calls OkMenu and any other value calls OkStart.
 * DisEnb hides the object.
 */
using UnityEngine;

public class FadeMenu : MonoBehaviour
{
    public int type;

    public void InMenu()
    {
        if (type == 1)
        {
            ManagerStart.Instance.OkMenu();
        }
        else
        {
            ManagerStart.Instance.OkStart();
        }
    }

    public void DisEnb()
    {
        gameObject.SetActive(false);
    }
}
