/*
 * Spins the object about its z axis while the player is near, and can be reset to its starting
 * angle with its four optional laser objects switched off and back on. Start records the starting
 * angle and adds the object to a list held by ManagerMaths, from which KhoiPhuc can be called.
 */
using UnityEngine;


public class Laze_Rotate : MonoBehaviour
{
    public float speed;
    Vector3 angel;
    public GameObject obj_Laze1;
    public GameObject obj_Laze2;
    public GameObject obj_Laze3;
    public GameObject obj_Laze4;

    private void Start()
    {
        angel = transform.eulerAngles;
        ManagerMaths.Instance.list_LazeRotate.Add(this);
    }
    private void Update()
    {
        // Rotation only runs while the player is under 60 units away on both x and y; speed is in
        // degrees per second about z.
        if (Mathf.Abs(transform.position.x - Player.Instance.transform.position.x) < 60 &&
            Mathf.Abs(transform.position.y - Player.Instance.transform.position.y) < 60 )
            transform.Rotate(0f, 0f, speed * Time.deltaTime);
    }

    public void KhoiPhuc()
    {
        transform.eulerAngles = angel;
        if (obj_Laze1)
            obj_Laze1.SetActive(false);
        if (obj_Laze2)
            obj_Laze2.SetActive(false);
        if (obj_Laze3)
            obj_Laze3.SetActive(false);
        if (obj_Laze4)
            obj_Laze4.SetActive(false);

        Invoke("Delay_Enb", 0.1f);
    }

    private void Delay_Enb()
    {
        if (obj_Laze1)
            obj_Laze1.SetActive(true);
        if (obj_Laze2)
            obj_Laze2.SetActive(true);
        if (obj_Laze3)
            obj_Laze3.SetActive(true);
        if (obj_Laze4)
            obj_Laze4.SetActive(true);
    }
}
