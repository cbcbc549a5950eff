/*
 * Moves a saw through the child transforms of trans_Point, either looping back to the first or
 * bouncing back and forth when isNotCircle is set. On reaching each point it pauses for
 * time_Delay, and in normal mode it only moves while the player is within 60 units on both axes;
 * isMenu skips both that check and the pause. Touching the player boosts its speed and removes the
 * pause for 2 s, with a further 2.5 s before it can be boosted again. The Animator Speed float
 * follows these states.
 */
using System.Collections.Generic;
using UnityEngine;


public class Saw_Control : MonoBehaviour
{
    public Transform trans_Point;
    public Transform trans_Saw;
    public float speed_Default;

    int index_Point;
    public bool isNotCircle;
    bool isMinus;
    /// <summary>
    /// False between reaching a point and the Delay call that resumes movement.
    /// </summary>
    bool isMove = true;

    public bool isMenu;

    float time_Delay = 0.15f;

    float speed_Anim = 0.5f;
    float speed_Anim_Defaul = 0.5f;

    float speed;

    List<Transform> list_Point = new List<Transform>();

    bool is_Trigger_Player;

    public GameObject obj_Green;
    public Animator anim;

    private void Start()
    {
        speed = speed_Default;
        // Point order is the child order under trans_Point; at least one child is needed, and
        // bouncing needs two.
        for (int i = 0; i < trans_Point.childCount; i++)
        {
            list_Point.Add(trans_Point.GetChild(i));
        }
    }
    private void Update()
    {
        if (isMenu)
        {
            trans_Saw.position = Vector2.MoveTowards(trans_Saw.position, list_Point[index_Point].position, speed * Time.deltaTime);

            if (Vector2.Distance(trans_Saw.position, list_Point[index_Point].position) < 0.05f)
            {
                isMove = false;
                if (!isNotCircle)
                {
                    index_Point++;
                    if (index_Point >= list_Point.Count)
                        index_Point = 0;
                }
                else
                {
                    if (!isMinus)
                        index_Point++;
                    else
                        index_Point--;

                    // Bounce example with four points: 0, 1, 2, 3, then 4 overshoots, so the
                    // direction flips and the index becomes 2; going down, 2, 1, 0, then -1 flips
                    // it again to 1.
                    if (index_Point > list_Point.Count - 1)
                    {
                        isMinus = true;
                        index_Point = list_Point.Count - 2;
                    }
                    else if (index_Point < 0)
                    {
                        isMinus = false;
                        index_Point = 1;
                    }
                }
                // At a point the animation stops (0) unless boosted, when it stays at 2.
                if (is_Trigger_Player)
                {
                    anim.SetFloat("Speed", 2f);
                }
                else
                {
                    anim.SetFloat("Speed", 0f);
                }

                Invoke("Delay", time_Delay);
            }
        }
        else if (isMove)
        {
            // Same stepping as the menu branch, but only while the player is within 60 units on
            // both axes and no pause is pending.
            if (Mathf.Abs(transform.position.x - Player.Instance.transform.position.x) < 60 &&
            Mathf.Abs(transform.position.y - Player.Instance.transform.position.y) < 60)
            {
                trans_Saw.position = Vector2.MoveTowards(trans_Saw.position, list_Point[index_Point].position, speed * Time.deltaTime);

                if (Vector2.Distance(trans_Saw.position, list_Point[index_Point].position) < 0.05f)
                {
                    isMove = false;
                    if (!isNotCircle)
                    {
                        index_Point++;
                        if (index_Point >= list_Point.Count)
                            index_Point = 0;
                    }
                    else
                    {
                        if (!isMinus)
                            index_Point++;   
                        else
                            index_Point--;

                        if (index_Point > list_Point.Count - 1)
                        {
                            isMinus = true;
                            index_Point = list_Point.Count - 2;
                        }
                        else if (index_Point < 0)
                        {
                            isMinus = false;
                            index_Point = 1;
                        }
                    }
                    if (is_Trigger_Player)
                    {
                        anim.SetFloat("Speed", 2f);
                    }
                    else
                    {
                        anim.SetFloat("Speed", 0f);
                    }

                    Invoke("Delay", time_Delay);
                }
            }
        }
    }

    void Delay()
    {
        // After the pause the animation resumes at 4, or at 2 while boosted.
        if (is_Trigger_Player)
        {
            anim.SetFloat("Speed", 2f);
        }
        else
        {
            anim.SetFloat("Speed", 4f);
        }
        isMove = true;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // is_Trigger_Player stays true through both timers, so repeated stay events don't restart
        // the boost.
        if (!is_Trigger_Player)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                anim.SetFloat("Speed", 2f);
                Invoke("Delay_Trigger", 2f);
                obj_Green.SetActive(true);
                is_Trigger_Player = true;
                time_Delay = 0;
                // The boost adds 4 units per second and removes the pause; Delay_Trigger undoes
                // both after 2 s, and Delay_Trigger_Normal allows a new boost 2.5 s after that,
                // 4.5 s from contact.
                speed = speed_Default + 4f;
            }
        }
    }

    void Delay_Trigger()
    {
        anim.SetFloat("Speed", 4f);
        obj_Green.SetActive(false);
        Invoke("Delay_Trigger_Normal", 2.5f);
        time_Delay = 0.15f;
        speed = speed_Default;
    }

    void Delay_Trigger_Normal()
    {
        is_Trigger_Player = false;
    }

    /// <summary>
    /// Pending invokes are cancelled and the boost undone, so a re-enabled saw starts moving with
    /// no stale timers.
    /// </summary>
    private void OnDisable()
    {
        isMove = true;
        is_Trigger_Player = false;
        time_Delay = 0.15f;
        speed = speed_Default;
        obj_Green.SetActive(false);
        CancelInvoke("Delay_Trigger");
        CancelInvoke("Delay_Trigger_Normal");
        CancelInvoke("Delay");
    }
   
}
