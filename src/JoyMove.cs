using UnityEngine;

/// <summary>
/// On-screen move control. A press left of this control moves the player left, right of it moves
/// the player right.
/// </summary>
public class JoyMove : MonoBehaviour
{
    public static JoyMove Instance;

    private bool isHold;
    private int side; // -1 left held, 1 right held, 0 none

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A press inside the sound box belongs to the sound buttons.
            if (!ManagerCanvas.Instance.Check_Position_Sound(Get_Point()))
            {
                isHold = true;
            }
        }

        if (!isHold)
            return;

        if (Input.GetMouseButton(0))
        {
            if (Get_Point().x < transform.position.x)
            {
                if (side == 1)
                    Player.Instance.RightControlUp();

                side = -1;
                Player.Instance.LerpControlDown();
            }
            else
            {
                if (side == -1)
                    Player.Instance.LerpControlUp();

                side = 1;
                Player.Instance.RightControlDown();
            }
        }
        else
        {
            // Lifted (GetMouseButtonUp), or lifted while this control was off.
            if (side == -1)
                Player.Instance.LerpControlUp();
            else if (side == 1)
                Player.Instance.RightControlUp();

            Set_Up_Pointer();
        }
    }

    private Vector2 Get_Point()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// Drops the held press without an Up call, so a finger still down moves nothing until it
    /// presses again.
    /// </summary>
    public void Set_Up_Pointer()
    {
        isHold = false;
        side = 0;
    }
}
