/*
 * Sets the body's velocity to list_Force_Light each time the object is enabled.
 */
using UnityEngine;

public class Ragdoll_Intro : MonoBehaviour
{
	public Rigidbody2D rb;
	private Vector2 force;
	public Vector2 list_Force_Light;

	public bool isStrong;

	void OnEnable()
	{
		force = list_Force_Light;
		rb.velocity = force;
	}
}
