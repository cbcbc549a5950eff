/*
 * Deactivates its object timeDelay seconds after each time it is enabled.
 */
using UnityEngine;

public class DisObjTime : MonoBehaviour
{
    public float timeDelay;

    private void OnEnable()
    {
        Invoke("Set", timeDelay);
    }

    private void Set()
    {
        gameObject.SetActive(false);
    }
}
