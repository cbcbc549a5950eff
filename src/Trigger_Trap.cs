/*
 * Deactivates the object when it hits a Block-tagged collider, or a DisBullet-tagged one when
 * isDis is set.
 */
using UnityEngine;


public class Trigger_Trap : MonoBehaviour
{
    public bool isDis;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Block"))
        {
            this.gameObject.SetActive(false);
        }

        if (collision.CompareTag("DisBullet") && isDis)
        {
            this.gameObject.SetActive(false);
        }
    }
}
