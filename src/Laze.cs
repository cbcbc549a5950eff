/*
 * Draws a laser beam with a LineRenderer and sets its length on each physics step from a linecast
 * toward target. The beam stops at the player or at a block and can kill the player; otherwise it
 * reaches target or collapses to zero. Dis_Laze and Enb_Laze pause and resume these updates.
 */
using UnityEngine;

public class Laze : MonoBehaviour
{
    public LineRenderer lr;
    public RaycastHit2D hit;
    public Transform target;
    private float dis;

    public bool isLaze_Rotate;

    private int index_Block;

    public LayerMask layerMask;

    public bool isDie;

    public bool isDis_Laze;
    private bool dis_Laze;

    private void FixedUpdate()
    {
        if (!dis_Laze)
        {
            // Only colliders in layerMask count, and the first one on the segment decides the
            // beam.
            hit = Physics2D.Linecast(transform.position, target.position, layerMask);

            if (hit)
            {
                // With isDis_Laze set, hitting a DisBullet leaves the beam at its previous length.
                if (isDis_Laze && hit.transform.gameObject.CompareTag("DisBullet"))
                {
                    return;
                }

                if (hit.transform.gameObject.CompareTag("Player"))
                {
                    // The length is set on point 1's x. Subtracting 0.4 makes the beam end just
                    // short of the player's laser point.
                    dis = Vector2.Distance(transform.position, Player.Instance.pointLaze.position) - 0.4f;
                    lr.SetPosition(1, new Vector3(dis, 0, 0));

                    // Only beams with isDie kill the player; other beams just stop at the player.
                    if (isDie)
                    {
                        Player.Instance.Die(hit.point);
                    }
                }
                else if (hit.transform.gameObject.CompareTag("Block"))
                {
                    // Measured to the block's position rather than the hit point, plus 0.1.
                    dis = Vector2.Distance(transform.position, hit.transform.position) + 0.1f;
                    lr.SetPosition(1, new Vector3(dis, 0, 0));
                }
                else
                {
                    // Any other hit is treated like no hit: rotating lasers reach the full length
                    // to target, and the others have no length.
                    if (isLaze_Rotate)
                    {
                        dis = Vector2.Distance(transform.position, target.position);
                        lr.SetPosition(1, new Vector3(dis, 0, 0));
                    }
                    else
                    {
                        lr.SetPosition(1, new Vector3(0, 0, 0));
                    }
                }
            }
            else
            {
                if (isLaze_Rotate)
                {
                    dis = Vector2.Distance(transform.position, target.position);
                    lr.SetPosition(1, new Vector3(dis, 0, 0));
                }
                else
                {
                    lr.SetPosition(1, new Vector3(0, 0, 0));
                }
            }
        }
    }

    /// <summary>
    /// Stops the FixedUpdate updates and hides the beam by setting its length to zero.
    /// </summary>
    public void Dis_Laze()
    {
        dis_Laze = true;
        lr.SetPosition(1, new Vector3(0, 0, 0));
    }

    /// <summary>
    /// Resumes the updates, and the beam reappears on the next physics step.
    /// </summary>
    public void Enb_Laze()
    {
        dis_Laze = false;
    }
}
