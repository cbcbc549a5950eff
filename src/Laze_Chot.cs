using UnityEngine;

/// <summary>
/// Latch that switches its laser off when the player touches it. KhoiPhuc turns the laser back on.
/// </summary>
public class Laze_Chot : MonoBehaviour
{
    public GameObject obj_Laze;

    private void Start()
    {
        ManagerMaths.Instance.list_LazeChot.Add(this);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && obj_Laze.activeSelf)
        {
            obj_Laze.SetActive(false);
            MusicManager.Instance.Laze_DisChot();
        }
    }

    public void KhoiPhuc()
    {
        obj_Laze.SetActive(true);
    }
}
