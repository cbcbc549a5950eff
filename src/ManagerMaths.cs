/*
 * Keeps per-level state as a singleton. Awake reads the level number from the scene name, and
 * Start restores checkpoint markers from PlayerPrefs and may rewrite the Tutorial key. Laser
 * shots, saw shots and blood effects come from pools of 10, 18 and 6 objects. Each pool grows by
 * instantiation until full and is then reused in ring order. Bulk methods hide the shots or call
 * KhoiPhuc on the Laze_Chot and Laze_Rotate lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerMaths : MonoBehaviour
{
    public static ManagerMaths Instance;
    public Transform trans_CheckPoint;
    /// <summary>
    /// Level number starting at 1. ManagerCanvas uses it for music, stars, checkpoint keys and the
    /// win background.
    /// </summary>
    public int indexSence;

    //Laze
    public List<GameObject> list_Laze = new List<GameObject>();

    public GameObject obj_Shot_Laze;
    int index_Laze;
    public Transform trans_Laze;

    public List<GameObject> list_Shot_Saw = new List<GameObject>();
    public GameObject obj_Shot_Saw;
    int index_Shot_Saw;
    public Transform trans_Shot_Saw;
    //Laze Chot
    public List<Laze_Chot> list_LazeChot = new List<Laze_Chot>();

    //Efect Blood
    public GameObject eff_Blood;
    int index_Eff_Blood;
    public Transform trans_Eff_Blood;
    public List<GameObject> list_Eff_Blood = new List<GameObject>();

    public List<Laze_Rotate> list_LazeRotate = new List<Laze_Rotate>();
    private void Awake()
    {
        // A 5-character name such as "Map12" yields "12"; any other length yields the single
        // character at index 3, so "Map7" yields "7". int.Parse throws FormatException when those
        // characters are not digits.
        Instance = this;
        string v_Name = SceneManager.GetActiveScene().name;
        if(v_Name.Length == 5)
        {
            v_Name = v_Name.Substring(3, 2);
        }    
        else
        {
            v_Name = v_Name.Substring(3, 1);
        }    
        indexSence = int.Parse(v_Name);
    }
    private void Start()
    {
        // For a stored value N above 0, this hides obj_Green on children 0 to N − 1 of
        // trans_CheckPoint, through each child's first child's CheckPoint component.
        string v_Name = "CheckPoint" + indexSence.ToString();
        if (PlayerPrefs.GetInt(v_Name) > 0)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt(v_Name) - 1; i++)
            {
                trans_CheckPoint.GetChild(i).GetChild(0).GetComponent<CheckPoint>().obj_Green.SetActive(false);
            }
        }
        // Unless Tutorial is already 5, entering any level other than 1 to 4 sets it to 2.
        if(PlayerPrefs.GetInt("Tutorial") != 5)
        {
            if(!indexSence.Equals(1))
            {
                if (!indexSence.Equals(2))
                {
                    if (!indexSence.Equals(3))
                    {
                        if (!indexSence.Equals(4))
                        {
                            PlayerPrefs.SetInt("Tutorial", 2);
                            PlayerPrefs.Save();
                        }
                    }
                }
            }
            
        }    
    }
    /// <summary>
    /// The first 10 calls each instantiate a shot under trans_Laze. Later calls advance index_Laze
    /// before use, so the 11th call reuses slot 1, the 19th slot 9 and the 20th slot 0.
    /// Deactivating and then reactivating makes the reused object run OnDisable and OnEnable again.
    /// </summary>
    public void Set_Bullet(Transform point)
    {
        if (list_Laze.Count < 10)
        {
            GameObject v_NewLaze = Instantiate(obj_Shot_Laze, trans_Laze);
            list_Laze.Add(v_NewLaze);
            v_NewLaze.transform.position = point.position;
            v_NewLaze.transform.rotation = point.rotation;
            v_NewLaze.SetActive(true);
        }
        else
        {
            index_Laze++;
            if (index_Laze > 9)
            {
                index_Laze = 0;
            }
            list_Laze[index_Laze].gameObject.SetActive(false);
            list_Laze[index_Laze].transform.position = point.position;
            list_Laze[index_Laze].transform.rotation =point.rotation;
            list_Laze[index_Laze].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The null check also skips destroyed objects, since Unity's == treats them as null.
    /// </summary>
    public void Dis_Bullet_KhoiPhuc()
    {
        for (int i = 0; i < list_Laze.Count; i++)
        {
            if (list_Laze[i] != null)
            {
                list_Laze[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same ring pool as Set_Bullet, with 18 slots and a wrap after index 17.
    /// </summary>
    public void Set_Shot_Saw(Transform point)
    {
        if (list_Shot_Saw.Count < 18)
        {
            GameObject v_NewSaw = Instantiate(obj_Shot_Saw, trans_Shot_Saw);
            list_Shot_Saw.Add(v_NewSaw);
            v_NewSaw.transform.position = point.position;
            v_NewSaw.transform.rotation = point.rotation;
            v_NewSaw.SetActive(true);
        }
        else
        {
            index_Shot_Saw++;
            if (index_Shot_Saw > 17)
            {
                index_Shot_Saw = 0;
            }
            list_Shot_Saw[index_Shot_Saw].gameObject.SetActive(false);
            list_Shot_Saw[index_Shot_Saw].transform.position = point.position;
            list_Shot_Saw[index_Shot_Saw].transform.rotation = point.rotation;
            list_Shot_Saw[index_Shot_Saw].gameObject.SetActive(true);
        }
    }
    public void Dis_Shot_Saw_KhoiPhuc()
    {
        for (int i = 0; i < list_Shot_Saw.Count; i++)
        {
            if (list_Shot_Saw[i] != null && list_Shot_Saw[i].gameObject!=null)
            {
                list_Shot_Saw[i].gameObject.SetActive(false);
            }
        }
    }
    public void KhoiPhuc_LazeChot()
    {
        for (int i = 0; i < list_LazeChot.Count; i++)
        {
            if (list_LazeChot[i] != null)
            {
                list_LazeChot[i].KhoiPhuc();
            }
        }
    }
    /// <summary>
    /// Same ring pool with 6 slots; only the position is set.
    /// </summary>
    public void Set_Eff_Blood(Vector2 point)
    {
        if (list_Eff_Blood.Count < 6)
        {
            GameObject v_NewEffBlood = Instantiate(eff_Blood, trans_Eff_Blood);
            list_Eff_Blood.Add(v_NewEffBlood);
            v_NewEffBlood.transform.position = point;
            v_NewEffBlood.SetActive(true);
        }
        else
        {
            index_Eff_Blood++;
            if (index_Eff_Blood > 5)
            {
                index_Eff_Blood = 0;
            }
            list_Eff_Blood[index_Eff_Blood].gameObject.SetActive(false);
            list_Eff_Blood[index_Eff_Blood].transform.position = point;
            list_Eff_Blood[index_Eff_Blood].gameObject.SetActive(true);
        }
    }
    public void KhoiPhuc_LazeRotate()
    {
        for (int i = 0; i < list_LazeRotate.Count; i++)
        {
            if (list_LazeRotate[i] != null)
            {
                list_LazeRotate[i].KhoiPhuc();
            }
        }
    }
}
