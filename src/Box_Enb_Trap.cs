/*
 * Shows the first child of any collider that enters this trigger and hides it again when the
 * collider leaves.
 */
using UnityEngine;

public class Box_Enb_Trap : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collision)
	{
		// Every collider that touches the trigger must have at least one child, because
		// GetChild(0) is used without a check.
		if (!collision.transform.GetChild(0).gameObject.activeInHierarchy)
		{
			collision.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.transform.GetChild(0).gameObject.activeInHierarchy)
		{
			collision.transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
