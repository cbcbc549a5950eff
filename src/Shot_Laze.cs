/*
 * Aims a laser at the player while its field of view sees anything, and fires a bullet once the
 * player has been visible for timeDelay seconds. After a shot the laser stays off for 0.3 s; then
 * Delay_Enb_Laze clears check_One, so the next frame repeats the first-sight setup and the cycle
 * starts again. When nothing is visible, the green marker comes back and the laser is off.
 */
using UnityEngine;

public class Shot_Laze : MonoBehaviour
{
    public FieldOfView fieldOfView;
    public Transform pointBullet;
    public GameObject green;

    private bool isTimeBullet;
    private bool check_One;
    private float timeCount;

    public Laze laze;

    void Start()
    {
        laze.Dis_Laze();
    }

    void Update()
    {
        if (fieldOfView.visibelTarget.Count > 0)
        {
            // On the first frame with a target, the timer is reset, shooting is armed, the green
            // marker is hidden and the laser is turned on.
            if (!check_One)
            {
                timeCount = 0;

                check_One = true;
                isTimeBullet = true;
                green.SetActive(false);
                laze.Enb_Laze();
            }

            // Turns toward the player every frame while anything is visible, even when the player
            // is not among the targets.
            transform.right = Player.Instance.pointLaze.position - transform.position;

            // The timer advances only while the player itself is visible; other targets just hold
            // it where it is.
            if (fieldOfView.visibelTarget.Contains(Player.Instance.transform))
            {
                Check_Time_Shot();
            }
        }
        else
        {
            if (check_One)
            {
                check_One = false;
                green.SetActive(true);
                laze.Dis_Laze();

                // Cancels any pending re-enable, so the laser stays off after the target is lost.
                isCountTime = false;
            }
        }

        // Runs every frame, so the 0.3 s re-enable counts down whether or not a target is visible.
        Count_Time();
    }

    private void Check_Time_Shot()
    {
        if (isTimeBullet)
        {
            timeCount += Time.deltaTime;

            // With a timeDelay of 2 and the 0.3 s pause, a player who stays visible is shot about
            // every 2.3 s.
            if (timeCount > timeDelay)
            {
                timeCount = 0;

                MusicManager.Instance.Laze_Gun();

                ManagerMaths.Instance.Set_Bullet(pointBullet);

                isTimeBullet = false;

                laze.Dis_Laze();

                timeCount_DelayEnb = 0;
                isCountTime = true;
            }
        }
    }

    public float timeDelay = 2f;

    private void Delay_Enb_Laze()
    {
        laze.Enb_Laze();
        check_One = false;
    }

    private float timeCount_DelayEnb;
    private float timeDelay_Enb = 0.3f;
    private bool isCountTime;
    private void Count_Time()
    {
        if (isCountTime)
        {
            timeCount_DelayEnb += Time.deltaTime;

            if (timeCount_DelayEnb > timeDelay_Enb)
            {
                timeCount_DelayEnb = 0;
                isCountTime = false;

                Delay_Enb_Laze();
            }
        }
    }
}
