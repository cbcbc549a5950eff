/*
 * Launches a ragdoll on each enable with one of four velocities, taken from the strong list if
 * isStrong is set and from the light list otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ragdoll_Player : MonoBehaviour
{
	public Rigidbody2D rb;
	private Vector2 force;
	public List<Vector2> list_Force_Light = new List<Vector2>();
	public List<Vector2> list_Force_Strong = new List<Vector2>();

	public bool isStrong;

	void OnEnable()
	{
		// The range excludes 4, so the index is 0 to 3 and each list needs at least four entries.
		int rand = Random.Range(0, 4);
		if (isStrong)
		{
			force = list_Force_Strong[rand];
		}
		else
		{
			force = list_Force_Light[rand];
		}

		rb.velocity = force;
	}
}
