/*
 * When the player touches a checkpoint whose green marker is still active, saves the furthest
 * checkpoint reached in the current scene. It then reports the checkpoint as an analytics event
 * and hides the marker, so each activation fires only once.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public GameObject obj_Green;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!obj_Green.activeInHierarchy) { return; }
            string v_Name = "CheckPoint" + ManagerMaths.Instance.indexSence.ToString();

            // The checkpoint number is the parent's sibling index plus one, and the stored value
            // only rises. For example, parent index 2 gives 3, which is not written if 4 is
            // already saved. A missing key reads as 0.
            if ((transform.parent.GetSiblingIndex() + 1) >= PlayerPrefs.GetInt(v_Name))
            {
                PlayerPrefs.SetInt(v_Name, (transform.parent.GetSiblingIndex() + 1));
                PlayerPrefs.Save();
            }

            FBAPI.Instance.PostEvent_String("_CheckPoint_" + ManagerMaths.Instance.indexSence.ToString()
                + "_" + (transform.parent.GetSiblingIndex() + 1).ToString());

            obj_Green.SetActive(false);
        }
    }
}
