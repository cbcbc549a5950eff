/*
 * Every timeDelay seconds, asks ManagerMaths to shoot from point_Shot if the player is within
 * dis_Check on x and dis_Check_Y on y.
 */
using UnityEngine;


public class Shot_Saw : MonoBehaviour
{
    float timeCount;
    public float timeDelay;
    public Transform point_Shot;

    public float dis_Check = 50;
    public float dis_Check_Y = 25;

    private void Update()
    {
        timeCount += Time.deltaTime;
        if (timeCount > timeDelay)
        {
            // The timer resets even when the player is out of range, so a shot waits for the next
            // full period.
            timeCount = 0;
            if (Mathf.Abs(transform.position.x - Player.Instance.transform.position.x) < dis_Check)
            {
                if (Mathf.Abs(transform.position.y - Player.Instance.transform.position.y) < dis_Check_Y)
                {
                    ManagerMaths.Instance.Set_Shot_Saw(point_Shot);
                }

            }
        }
    }

}
