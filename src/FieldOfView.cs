/*
 * Rebuilds every frame the list of targets a 2D observer can see. A target counts when its
 * collider is on targetMask within viewRadius, lies inside a cone around the local x axis, and has
 * no obstacleMask collider on the straight line to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldOfView : MonoBehaviour
{
    public float viewRadius;
    public float viewAngle;

    public LayerMask targetMask;
    public LayerMask obstacleMask;

    public List<Transform> visibelTarget = new List<Transform>();

    void Update()
    {
        Find_Visible_Targets();
    }

    private void Find_Visible_Targets()
    {
        visibelTarget.Clear();

        Collider2D[] targetsInRadius = Physics2D.OverlapCircleAll(transform.position, viewRadius, targetMask);

        for (int i = 0; i < targetsInRadius.Length; i++)
        {
            Transform target = targetsInRadius[i].transform;
            Vector2 dirToTarget = (target.position - transform.position).normalized;
            Vector2 forward = transform.right;

            // Angle between the facing (local x) and the direction to the target.
            float dot = Mathf.Clamp(forward.x * dirToTarget.x + forward.y * dirToTarget.y, -1f, 1f);
            float angle = Mathf.Acos(dot) * Mathf.Rad2Deg;

            // viewAngle is the cone's full width, so half of it is compared. With viewAngle 90, a
            // target 44 degrees off the x axis counts and one at 46 degrees does not.
            if (angle <= viewAngle / 2)
            {
                if (!Physics2D.Linecast(transform.position, target.position, obstacleMask))
                {
                    visibelTarget.Add(target);
                }
            }
        }
    }
}
