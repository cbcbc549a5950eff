/*
 * Hides its own GameObject when Set_Dis is called.
 */
using UnityEngine;

public class FadeComplete : MonoBehaviour
{
    public void Set_Dis()
    {
        gameObject.SetActive(false);
    }
}
