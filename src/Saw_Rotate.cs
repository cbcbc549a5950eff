/*
 * Runs a saw animation slowly until the player touches it, then fast for 3 s with obj_Green
 * hidden, then slow again for a 1.5 s cooldown before it can be sped up again. Timers count in
 * Update through Check_Fast and Check_Normal. The parent of obj_Green must carry an Animator,
 * whose Speed is set alongside.
 */
using UnityEngine;


public class Saw_Rotate : MonoBehaviour
{
    public Animator anim;
    bool isFast; // La cua Speed

    float timeDelay = 1.5f;          // Time Speed Normal
    float timeDelay_Fast = 3f;            // Time Speed Fast
    public GameObject obj_Green;

    float timeCount;
    bool is_Normal; // Chay Speed Normal
    float timeCount_Fast;

    private void OnTriggerStay2D(Collider2D collision)
    {
        // isFast stays true until the cooldown ends, so contact during the fast or cooldown phase
        // is ignored.
        if (!isFast)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                timeCount = 0;
                timeCount_Fast = 0;
                isFast = true;
                anim.SetFloat("Speed", 1.2f);
                obj_Green.SetActive(false);
                obj_Green.transform.parent.GetComponent<Animator>().SetFloat("Speed", 2f);
            }
        }
    }

    /// <summary>
    /// Resets to the slow 0.4 speed with the green light on and clears timers, so a re-enabled saw
    /// starts fresh.
    /// </summary>
    private void OnEnable()
    {
        anim.SetFloat("Speed", 0.4f);
        obj_Green.SetActive(true);
        obj_Green.transform.parent.GetComponent<Animator>().SetFloat("Speed", 1);
        isFast = false;
        is_Normal = false;
        timeCount = 0;
        timeCount_Fast = 0;
    }

    void Delay_Normal()
    {
        isFast = false;
        is_Normal = false;
    }

    void Check_Normal()
    {
        if (is_Normal)
        {
            timeCount += Time.deltaTime;
            if (timeCount > timeDelay)
            {
                timeCount = 0;
                Delay_Normal();
            }
        }
    }

    void Check_Fast()
    {
        if (isFast && !is_Normal)
        {
            timeCount_Fast += Time.deltaTime;
            if (timeCount_Fast > timeDelay_Fast)
            {
                timeCount_Fast = 0;
                // Visuals return to slow here, but isFast stays set until Check_Normal clears it
                // 1.5 s later.
                is_Normal = true;
                obj_Green.transform.parent.GetComponent<Animator>().SetFloat("Speed", 1);
                anim.SetFloat("Speed", 0.4f);
                obj_Green.SetActive(true);
                timeCount = 0;
            }
        }
    }

    private void Update()
    {
        // Check_Normal runs first, so the cooldown starts counting the frame after Check_Fast sets
        // is_Normal.
        Check_Normal();
        Check_Fast();
    }
}
