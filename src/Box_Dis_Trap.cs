/*
 * Hides the object's first child each time the object is enabled, so the object needs at least one
 * child.
 */
using UnityEngine;

public class Box_Dis_Trap : MonoBehaviour
{
	void OnEnable()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
