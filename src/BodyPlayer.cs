/*
 * Passes a footstep event from this body to the shared MusicManager instance.
 */
using UnityEngine;

public class BodyPlayer : MonoBehaviour
{
    public void Foot()
    {
        MusicManager.Instance.Foot();
    }
}
