/*
 * Presses trans_Ta_Dap down from point1 to point2 when the player touches it, holds it there for
 * 0.4 s, then raises it back at 3 units per second. obj_Green stays hidden from contact until the
 * rise starts.
 */
using UnityEngine;


public class Ta_Dap : MonoBehaviour
{
    public Transform trans_Ta_Dap;
    public Transform point1;
    public Transform point2;
    int index_Point;
    public float speedDown;
    /// <summary>
    /// Rise speed is fixed; only the descent speed is set per object.
    /// </summary>
    float speedUp = 3f;
    bool isMoveDown, isMoveUp;
    bool isMoving;
    public GameObject obj_Green;

    private void Update()
    {
        if (isMoving)
        {
            if (isMoveDown)
            {
                trans_Ta_Dap.position = Vector2.MoveTowards(trans_Ta_Dap.position, point2.position,
                speedDown * Time.deltaTime);

                // Within 0.1 of point2 the descent stops and Delay starts the rise after 0.4 s;
                // isMoving stays true throughout, blocking new presses.
                if (Vector2.Distance(trans_Ta_Dap.position, point2.position) < 0.1f)
                {
                    isMoveDown = false;
                    Invoke("Delay", 0.4f);
                }
            }
            if (isMoveUp)
            {
                trans_Ta_Dap.position = Vector2.MoveTowards(trans_Ta_Dap.position, point1.position,
                speedUp * Time.deltaTime);
                if (Vector2.Distance(trans_Ta_Dap.position, point1.position) < 0.1f)
                {
                    isMoveUp = false;
                    isMoving = false;
                }
            }
        }
    }

    void Delay()
    {
        isMoveUp = true;
        obj_Green.SetActive(true);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Contacts are ignored until it is back at point1; then a new contact presses again.
        if (collision.gameObject.CompareTag("Player") && !isMoving)
        {
            isMoving = true;
            isMoveDown = true;
            obj_Green.SetActive(false);
        }
    }
}
