/*
 * Drives a 2D platformer body: keyboard keys or public button methods set horizontal movement,
 * FixedUpdate applies it to the Rigidbody2D and feeds the animator, and a jump call holds an
 * upward velocity for a short time, with one extra jump allowed in the air. Each time the object
 * is enabled, it resets its input state and builds a single ragdoll child from a rotating set of
 * three prefabs. After the first Start it also moves the player and the ProCamera2D camera to the
 * saved checkpoint for the current scene index. Releasing a direction does not stop the body at
 * once: a 0.05 s timer in Update stops it unless another press comes first. Die swaps the live
 * body for its ragdoll, deactivates this object, counts the death in PlayerPrefs and opens the
 * revival panel unless the level was won.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the Player that woke most recently.
    /// </summary>
    public static Player Instance;
    /// <summary>
    /// Filled by Set_Camera with the checkpoint's own world position, which becomes the camera's x
    /// and y.
    /// </summary>
    Vector2 v2;
    /// <summary>
    /// Filled by Set_Camera with the position of the checkpoint's first child, which is where the
    /// player is placed.
    /// </summary>
    Vector2 v3;
    /// <summary>
    /// Selects the start ragdoll prefab and cycles 1, 2, 0, 1… because it is incremented before
    /// use: it starts at 0, so the first enable uses index 1, and 2 rolls over to 0.
    /// </summary>
    int index_Die_Ragdoll;
    /// <summary>
    /// When true, OnEnable and Start return early. No ragdoll, checkpoint or camera setup happens,
    /// but Update and FixedUpdate still run.
    /// </summary>
    public bool isMenu;

    /// <summary>
    /// Runs at first activation, which comes before Start, so isStart is still false then. It also
    /// runs whenever the object is reactivated after Die turned it off, which makes it the respawn
    /// reset.
    /// </summary>
    void OnEnable()
    {
        if (isMenu)
            return;

        // Must be cleared before the control calls below, because LerpControlUp and RightControlUp
        // return early while isDie is set.
        isDie = false;

        timerUpCount = 0f;
        timeCount_Hold = 0f;
        isDownBtn = false;
        JumpUp();
        // These release calls start the short stop timer, but isMove is forced false right after,
        // so the body is already stopped.
        LerpControlUp();
        RightControlUp();
        isMove = false;

        animPlayer.SetFloat("Speed", 0f);

        if (ManagerCanvas.Instance)
            ManagerCanvas.Instance.Set_Lock_Control(false);

        // Removes the ragdoll left from the previous life. Die unparents it, so deactivating this
        // object does not take it out of the scene.
        if (list_Ragdoll.Count > 0)
        {
            int lg = list_Ragdoll.Count;
            for (int i = 0; i < lg; i++)
            {
                Destroy(list_Ragdoll[0]);
            }
            list_Ragdoll.Clear();
        }

        index_Die_Ragdoll++;
        if (index_Die_Ragdoll > 2)
            index_Die_Ragdoll = 0;

        // The new ragdoll is parented to the player so it follows the body until Die unparents it
        // and activates it. After this line list_Ragdoll holds exactly one entry.
        list_Ragdoll.Add(Instantiate(obj_Ragdoll_Start[index_Die_Ragdoll], transform.position, Quaternion.identity, transform));
        // Offsets the ragdoll slightly inside the body in local space, 0.01 right and 0.3 down.
        list_Ragdoll[0].transform.localPosition = new Vector2(0.01f, -0.3f);

        ManagerMaths.Instance.KhoiPhuc_LazeChot();
        ManagerMaths.Instance.KhoiPhuc_LazeRotate();
        ManagerMaths.Instance.Dis_Bullet_KhoiPhuc();
        ManagerMaths.Instance.Dis_Shot_Saw_KhoiPhuc();

        // isStart is false on the first enable, so Start does the first placement. On later
        // enables the follow component is switched off before Set_Camera moves the camera.
        if (isStart)
        {
            Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
            Set_Camera();
        }
    }

    /// <summary>
    /// Invoked 0.1 s after a rails-style placement. It restores 0.15 smoothing, clears the camera
    /// targets, including a checkpoint target that was centred on, and hands following to
    /// ProCamera2DRails with the player as the rails target.
    /// </summary>
    void Delay()
    {
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0.15f;
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0.15f;
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().AddRailsTarget(transform);
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = true;
    }

    /// <summary>
    /// Invoked 0.1 s after a target-style placement. Rails are left alone: the player becomes the
    /// only camera target and ProCamera2D is turned back on.
    /// </summary>
    void Delay2()
    {
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0.15f;
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0.15f;
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(transform);
        Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Set once Start has run, so OnEnable only repositions on respawns and not on the first
    /// activation.
    /// </summary>
    bool isStart;

    // Start is called before the first frame update
    void Start()
    {
        if (isMenu)
            return;

        AdmodADS.Instance.Default_Check();
        isStart = true;
        // Movement speed begins at the inspector value. The direction methods copy it again
        // whenever a press happens on the ground.
        speedMove = speedDefault;

        Set_Camera();
    }

    /// <summary>
    /// indexSence selects which PlayerPrefs key "CheckPointN" to read. The stored value is a
    /// 1-based child index under trans_CheckPoint, so CheckPoint3 = 2 uses child 1. The key must
    /// hold a value from 1 to the child count or GetChild gets an out-of-range index, and scene
    /// indexes outside 1 to 12 leave the player and camera where they are.
    /// </summary>
    void Set_Camera()
    {
        switch (ManagerMaths.Instance.indexSence)
        {
            // Rails-style scene: smoothing is set to 0 so the camera snaps, the rails follower is
            // removed and disabled, and then Delay re-attaches the player to the rails after 0.1
            // s.
            case 1:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().RemoveRailsTarget(transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = false;

                // Both reads use the same checkpoint child: its position for the camera and its
                // first child's position for the player.
                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint1") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint1") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                // Keeps the camera's own z so only the 2D view position jumps to the checkpoint.
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

                Invoke("Delay", .1f);
                break;
            case 2:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().RemoveRailsTarget(transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = false;

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint2") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint2") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

                Invoke("Delay", .1f);
                break;
            // Target-style scene: the camera centres on the checkpoint transform itself and leaves
            // the rails untouched. Delay2 then replaces that target with the player and re-enables
            // the camera, which OnEnable had disabled.
            case 3:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint3") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint3") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint3") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();
                Invoke("Delay2", .1f);
                break;
            // Like the rails cases, but the camera also targets and centres on the checkpoint
            // before Delay clears the targets and switches to rails.
            case 4:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().RemoveRailsTarget(transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = false;

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint4") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint4") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint4") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

                Invoke("Delay", .1f);
                break;
            case 5:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().RemoveRailsTarget(transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = false;

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint5") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint5") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

                Invoke("Delay", .1f);
                break;
            case 6:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().RemoveRailsTarget(transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = false;

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint6") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint6") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

                Invoke("Delay", .1f);
                break;
            // Same sequence as case 3, reading CheckPoint7.
            case 7:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint7") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint7") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint7") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();
                Invoke("Delay2", .1f);
                break;
            case 8:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint8") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint8") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint8") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();
                Invoke("Delay2", .1f);
                break;
            case 9:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint9") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint9") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint9") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();
                Invoke("Delay2", .1f);
                break;
            case 10:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint10") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint10") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint10") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();
                Invoke("Delay2", .1f);
                break;
            // Same sequence as case 4, reading CheckPoint11.
            case 11:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().RemoveRailsTarget(transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = false;

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint11") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint11") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint11") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();

                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

                Invoke("Delay", .1f);
                break;
            case 12:
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().HorizontalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().VerticalFollowSmoothness = 0f;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().RemoveAllCameraTargets(0);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().RemoveRailsTarget(transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRails>().enabled = false;

                v2 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint12") - 1).transform.position;
                v3 = ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint12") - 1).transform.GetChild(0).position;
                transform.position = v3;
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                Camera.main.transform.position = new Vector3(v2.x, v2.y, Camera.main.transform.position.z);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().AddCameraTarget(ManagerMaths.Instance.trans_CheckPoint.transform.GetChild(PlayerPrefs.GetInt("CheckPoint12") - 1).transform);
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().CenterOnTargets();
                Camera.main.transform.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

                Invoke("Delay", .1f);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The arrow keys mirror the UI button methods. GetKey fires every frame while the key is
        // held, so the Down method keeps cancelling any pending stop timer.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            LerpControlDown();
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            LerpControlUp();
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            RightControlDown();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            RightControlUp();
        }

        // Grace period after a release. Movement continues until the counter passes timerUpDelay,
        // about four frames at 60 fps (4 × 0.0167 ≈ 0.067 > 0.05), and any press in that window
        // clears istimerUp so the body never stops.
        if (istimerUp)
        {
            timerUpCount += Time.deltaTime;

            if (timerUpCount > timerUpDelay)
            {
                timerUpCount = 0f;
                istimerUp = false;

                SetDisMove();
            }
        }

        // Per-frame timers run in this order: the forced-move window, the delayed Jump02 animation
        // check, then the held jump velocity.
        CountLockControl();

        Check_Jump2();

        Jump_Hold();
    }

    void FixedUpdate()
    {
        // The player counts as grounded when a circle of the given radius at the grounder point
        // overlaps any collider on the ground layers.
        isGrounded = Physics2D.OverlapCircle(grounder.transform.position, radius, ground);

        // Only horizontal velocity is overwritten while moving, so gravity and jump velocity on y
        // are kept.
        if (isMove)
            rb.velocity = new Vector2(speedPlayer, rb.velocity.y);

        absXVel = Mathf.Abs(rb.velocity.x);

        if (isMove)
            animPlayer.SetFloat("Speed", absXVel);
        else
        {
            animPlayer.SetFloat("Speed", 0f);
            rb.velocity = new Vector2(0f, rb.velocity.y);
        }

        if (isGrounded)
        {
            // Air-jump flags and the Ground animator bool are only reset when not rising fast.
            // During take-off Jump_Hold keeps y at jumpVelocity, so a grounded overlap in the
            // first frames does not undo the jump state, as long as jumpVelocity is at least 1.
            if(rb.velocity.y < 1f)
            {
                is_Check_Air_Jump = false;
                is_Jump_Input = false;

                animPlayer.SetBool("Ground", isGrounded);
            }

            // isOneWin lets the win sequence fire only on the first grounded physics step after
            // Set_Lock_Win. isLockControl then blocks direction and jump input.
            if (isOneWin && isWin)
            {
                ManagerCanvas.Instance.Set_Win_Lock();
                isOneWin = false;
                isLockControl = true;
                MusicManager.Instance.Woohoo();

                Invoke("Delay_Anim_Win", .2f);
            }

            // Plays the landing sound once per touchdown. isLand starts true, so the first
            // grounding of the level is silent, and it is cleared whenever the body is airborne.
            if (!isLand)
            {
                isLand = true;
                MusicManager.Instance.Land();
            }
        }
        else
        {
            isLand = false;

            animPlayer.SetBool("Ground", isGrounded);
        }

        animPlayer.SetBool("JumpInput", is_Jump_Input);
    }

    bool isLand = true;
    bool isOneWin = true;

    /// <summary>
    /// Runs 0.2 s after the win landing. It releases every input and forces the body to stop, and
    /// idleWin follows 0.1 s later.
    /// </summary>
    void Delay_Anim_Win()
    {
        animPlayer.SetBool("win3", true);
        animPlayer.SetBool("LockControl", true);
       
        RightControlUp();
        LerpControlUp();
        JumpUp();
        isMove = false;

        Invoke("Delay_Anim_Idle_Win", .1f);
    }

    void Delay_Anim_Idle_Win()
    {
        animPlayer.SetBool("idleWin", true);
    }

    /// <summary>
    /// Release of the left control. It does not stop the body; it starts the stop timer. Releases
    /// are ignored while dead.
    /// </summary>
    public void LerpControlUp()
    {
        if (isDie)
            return;

        isDownBtn = false;

        SetTimeCheckUp();
    }

    /// <summary>
    /// Moves left by giving speedPlayer a negative value and mirroring the body through a
    /// localScale x of -1. Speed is refreshed from speedDefault only when grounded.
    /// </summary>
    public void LerpControlDown()
    {
        if (isLockControl)
            return;

        if (isDie)
            return;

        istimerUp = false;
        isDownBtn = true;

        if (isGrounded)
            speedMove = speedDefault;

        isMove = true;
        speedPlayer = -speedMove;
        transBodyPlayer.localScale = new Vector2(-1f, 1f);
    }

    /// <summary>
    /// Restarts the stop countdown that Update checks, which ends in SetDisMove.
    /// </summary>
    void SetTimeCheckUp()
    {
        timerUpCount = 0f;
        istimerUp = true;
    }

    /// <summary>
    /// Stops horizontal motion and keeps vertical velocity, so a falling body keeps falling.
    /// </summary>
    void SetDisMove()
    {
        isMove = false;

        rb.velocity = new Vector2(0f, rb.velocity.y);
    }

    /// <summary>
    /// Release of the right control. It mirrors LerpControlUp and uses the same shared stop timer.
    /// </summary>
    public void RightControlUp()
    {
        if (isDie)
            return;

        isDownBtn = false;

        SetTimeCheckUp();
    }

    /// <summary>
    /// Moves right with positive speed and normal body scale. It is blocked by the win lock and by
    /// death, exactly like the left method.
    /// </summary>
    public void RightControlDown()
    {
        if (isLockControl)
            return;

        if (isDie)
            return;

        isDownBtn = true;
        istimerUp = false;

        if (isGrounded)
            speedMove = speedDefault;

        isMove = true;
        speedPlayer = speedMove;
        transBodyPlayer.localScale = new Vector2(1f, 1f);
    }

    /// <summary>
    /// Ends the held jump early, so a short press gives a lower jump than the full 0.25 s hold.
    /// </summary>
    public void JumpUp()
    {
        isDownJump = false;
    }

    /// <summary>
    /// While isTimeLockControl is set, it forces movement every frame in the dir_Lock_Lerp
    /// direction for just over 0.2 s. After that it clears lockControl and starts the normal stop
    /// timer. The forced calls still respect isLockControl and isDie.
    /// </summary>
    void CountLockControl()
    {
        if (isTimeLockControl)
        {
            timeCountLockControl += Time.deltaTime;

            if (dir_Lock_Lerp)
                RightControlDown();
            else
                LerpControlDown();

            if (timeCountLockControl > timeDelayLockControl)
            {
                timeCountLockControl = 0f;
                isTimeLockControl = false;
                lockControl = false;

                SetTimeCheckUp();
            }
        }
    }

    /// <summary>
    /// While the jump is held, it rewrites y velocity to jumpVelocity every frame, which cancels
    /// gravity. The hold ends once the counter passes timeDelay_Hold (0.25 s) or when JumpUp is
    /// called.
    /// </summary>
    void Jump_Hold()
    {
        if (isDownJump)
        {
            timeCount_Hold += Time.deltaTime;

            rb.velocity = new Vector2(rb.velocity.x, jumpVelocity);

            if (timeCount_Hold > timeDelay_Hold)
            {
                timeCount_Hold = 0f;

                isDownJump = false;
            }
        }
    }

    /// <summary>
    /// The ground jump sets isDoubleJump. In the air a jump is allowed if isDoubleJump is still set
    /// or no air jump was used since the last grounding. Example: ground jump (isDoubleJump =
    /// true), then air jump (isDoubleJump = false, is_Check_Air_Jump = true), then a third press
    /// gives false || false and is ignored. Walking off a ledge likewise allows exactly one air
    /// jump.
    /// </summary>
    public void JumpPlayer()
    {
        if (isLockControl)
            return;

        if (isDie)
            return;

        // A new jump cannot start during a hold, so the air jump only becomes possible after the
        // ground jump's hold ends or its button is released.
        if (isDownJump)
            return;

        if (lockControl)
            return;

        if (isGrounded)
        {
            MusicManager.Instance.Jump();

            is_Jump_Input = true;
            animPlayer.SetBool("LockJump", false);
            animPlayer.ResetTrigger("Jump02");

            // Every accepted jump restarts the 0.3 s timer that later locks the jump animation and
            // may fire Jump02.
            Set_Jump2(true);
            isDoubleJump = true;

            timeCount_Hold = 0f;
            isDownJump = true;
        }
        else
        {
            if (isDoubleJump || !is_Check_Air_Jump)
            {
                MusicManager.Instance.Jump();
                is_Check_Air_Jump = true;
                animPlayer.SetBool("LockJump", false);
                isDoubleJump = false;

                Set_Jump2(true);

                timeCount_Hold = 0f;
                isDownJump = true;
            }
        }
    }

    /// <summary>
    /// Passing true restarts the Jump02 countdown from zero, so a second jump inside 0.3 s pushes
    /// the trigger back.
    /// </summary>
    void Set_Jump2(bool enb)
    {
        if (enb)
        {
            timeCount_Jump2 = 0f;
            isCheck_jump2 = true;
        }
        else
            isCheck_jump2 = false;
    }

    /// <summary>
    /// 0.3 s after a jump, sets LockJump and fires the Jump02 trigger, but only if the body is
    /// still airborne at that moment.
    /// </summary>
    void Check_Jump2()
    {
        if (isCheck_jump2)
        {
            timeCount_Jump2 += Time.deltaTime;

            if (timeCount_Jump2 > timeCount_Delay_Jump2)
            {
                timeCount_Jump2 = 0f;
                isCheck_jump2 = false;

                animPlayer.SetBool("LockJump", true);
                DelayJump02();
            }
        }
    }

    void DelayJump02()
    {
        if (!isGrounded)
            animPlayer.SetTrigger("Jump02");
    }

    void Reset_Jump2()
    {
        animPlayer.ResetTrigger("Jump02");
    }

    /// <summary>
    /// "Dead" colliders are deactivated after killing, while "Dead_No" colliders stay active. If
    /// both tags match, isDie keeps the second Die call from doing anything.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Dead"))
        {
            Die(transform.position);
            collision.gameObject.SetActive(false);
        }

        if (collision.gameObject.CompareTag("Dead_No"))
            Die(transform.position);
    }

    public DControlData dControlData;
    /// <summary>
    /// point sets where the blood effect appears. The ragdoll is unparented before this object is
    /// deactivated, because deactivating the parent would also hide the ragdoll that is being
    /// shown.
    /// </summary>
    public void Die(Vector3 point)
    {
        // dControlData.notDie overrides death completely; no state changes at all.
        if (dControlData.notDie)
            return;

        // isDie makes the death run once per life, and OnEnable clears it on respawn.
        if (isDie)
            return;

        isDie = true;

        if (PlayerPrefs.GetInt("Ads") == 0)
            Invoke("Delay_Show_ADS", 1.3f);

        // A missing key reads as 0, so the first death stores 1.
        PlayerPrefs.SetInt("AmountDie", PlayerPrefs.GetInt("AmountDie") + 1);
        PlayerPrefs.Save();

        eff_Blood.SetActive(false);
        ManagerMaths.Instance.Set_Eff_Blood(point);

        list_Ragdoll[0].transform.parent = null;

        gameObject.SetActive(false);
        list_Ragdoll[0].SetActive(true);

        ManagerCanvas.Instance.Set_Lock_Control(true);

        if (Vector2.Distance(transform.position, point) < .5f)
        {
            MusicManager.Instance.Die(1);
        }
        else
        {
            MusicManager.Instance.Die(1);
        }

        // The clock values are saved, and the revival panel opened, only when the level was not
        // won.
        if (!isWin)
        {
            ManagerCanvas.Instance.clock.isStop = true;

            PlayerPrefs.SetInt("MiniSecond", ManagerCanvas.Instance.clock.minisecond);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("Second", ManagerCanvas.Instance.clock.second);
            PlayerPrefs.Save();

            ManagerCanvas.Instance.RevivalPanel(true);
        }

        // Called on every death, including after a win.
        JoyMove.Instance.Set_Up_Pointer();
    }

    void Delay_Show_ADS()
    {
        AdmodADS.Instance.ShowFullBaner(false);
    }

    /// <summary>
    /// Only sets the flag. The win sequence runs on the next grounded FixedUpdate.
    /// </summary>
    public void Set_Lock_Win()
    {
        isWin = true;
    }

    /// <summary>
    /// Needs at least three prefabs, because index_Die_Ragdoll reaches 2.
    /// </summary>
    public List<GameObject> obj_Ragdoll_Start = new List<GameObject>();
    /// <summary>
    /// Holds the current life's ragdoll. Die and OnEnable always access index 0.
    /// </summary>
    List<GameObject> list_Ragdoll = new List<GameObject>();

    public bool isGrounded;
    /// <summary>
    /// Radius of the ground-check circle at grounder. Together with the ground layer mask it
    /// decides isGrounded.
    /// </summary>
    public float radius;
    public LayerMask ground;
    public Transform grounder;
    public Transform grounder1;

    public Rigidbody2D rb;
    public Animator animPlayer;

    /// <summary>
    /// State of the release grace timer shared by both direction controls.
    /// </summary>
    float timerUpCount;
    float timerUpDelay = .05f;
    bool istimerUp;

    float absXVel;
    bool isMove;
    /// <summary>
    /// Magnitude copied from speedDefault; speedPlayer carries the signed value that FixedUpdate
    /// applies.
    /// </summary>
    float speedMove;
    float speedPlayer;
    public float speedDefault;
    /// <summary>
    /// Blocks jumps while set; CountLockControl clears it when its forced-move window ends.
    /// </summary>
    bool lockControl;

    public Transform transBodyPlayer;

    bool isDownBtn;
    /// <summary>
    /// True while a jump is being held; Jump_Hold reads it and JumpUp or the timeout clears it.
    /// </summary>
    bool isDownJump;
    public float jumpVelocity;

    /// <summary>
    /// Forced-move window: countdown state and length (0.2 s) used by CountLockControl.
    /// </summary>
    bool isTimeLockControl;
    float timeCountLockControl;
    float timeDelayLockControl = .2f;

    /// <summary>
    /// Direction of the forced move: true goes right, false goes left.
    /// </summary>
    bool dir_Lock_Lerp;

    float timeCount_Hold;
    float timeDelay_Hold = .25f;

    /// <summary>
    /// One-air-jump bookkeeping. is_Jump_Input is also sent to the animator as JumpInput each
    /// physics step.
    /// </summary>
    bool isDoubleJump;
    bool is_Jump_Input;
    bool is_Check_Air_Jump;

    float timeCount_Jump2;
    float timeCount_Delay_Jump2 = .3f;
    bool isCheck_jump2;

    public Transform pointLaze;

    /// <summary>
    /// Public so other scripts can read whether the player is currently dead.
    /// </summary>
    public bool isDie;
    public GameObject eff_Blood;

    bool isWin;
    /// <summary>
    /// Set when the win sequence starts. It blocks the direction and jump methods but not the
    /// release methods.
    /// </summary>
    bool isLockControl;
}
