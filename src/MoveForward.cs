/*
 * Moves the object along its own up direction, in world space, at force units per second.
 */
using UnityEngine;


public class MoveForward : MonoBehaviour
{
    public float force;

    private void Update()
    {
        transform.Translate(transform.up * Time.deltaTime * force, Space.World);
    }
}
