/*
 * Deactivates its object 0.1 s after Start. Start runs only once, so later re-enables are not
 * undone.
 */
using UnityEngine;

public class DisObj : MonoBehaviour
{
    void Start()
    {
        Invoke("Set", 0.1f);
    }

    private void Set()
    {
        gameObject.SetActive(false);
    }
}
