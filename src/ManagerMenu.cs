/*
 * Builds the level-select menu, where every child of trans_Btn is a level button numbered by its
 * sibling index plus 1. Start wires the first twelve to Load_Scene and tints those above
 * UnlockLevel. It then fills each button with its room label and, once First_Unlock is set, the
 * saved time and star rating from PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerMenu : MonoBehaviour
{
    public Transform trans_Btn;
    List<GameObject> list_Btn = new List<GameObject>();

    private void Start()
    {
        for (int i = 0; i < trans_Btn.childCount; i++)
        {
            list_Btn.Add(trans_Btn.GetChild(i).gameObject);
        }
        // Exactly twelve buttons are wired, so trans_Btn needs at least twelve children or the
        // indexing throws ArgumentOutOfRangeException.
        list_Btn[0].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[0].gameObject.transform); });
        list_Btn[1].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[1].gameObject.transform); });
        list_Btn[2].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[2].gameObject.transform); });
        list_Btn[3].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[3].gameObject.transform); });
        list_Btn[4].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[4].gameObject.transform); });
        list_Btn[5].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[5].gameObject.transform); });
        list_Btn[6].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[6].gameObject.transform); });
        list_Btn[7].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[7].gameObject.transform); });
        list_Btn[8].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[8].gameObject.transform); });
        list_Btn[9].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[9].gameObject.transform); });
        list_Btn[10].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[10].gameObject.transform); });
        list_Btn[11].gameObject.GetComponent<Button>().onClick.AddListener(delegate () { Load_Scene(list_Btn[11].gameObject.transform); });

        CheckLockLevel();
        Set_Info();
    }
    /// <summary>
    /// The third child has sibling index 2, giving level 3; with UnlockLevel 2 the click is
    /// ignored. A missing UnlockLevel key reads as 0 and blocks every level. Otherwise IndexSence
    /// is stored and ManagerStart.Instance.Play_Level is called.
    /// </summary>
    void Load_Scene(Transform trans)
    {
        int v_Sens = trans.GetSiblingIndex();
        v_Sens++;
        if (v_Sens > PlayerPrefs.GetInt("UnlockLevel"))
        {
            return;
        }
        else
        {
            PlayerPrefs.SetInt("IndexSence", v_Sens);
            PlayerPrefs.Save();
            ManagerStart.Instance.Play_Level();
        }
    }
    /// <summary>
    /// Only buttons above UnlockLevel are recoloured; unlocked ones keep the colour set in the
    /// scene.
    /// </summary>
    void CheckLockLevel()
    {
        for (int i = 0; i < list_Btn.Count; i++)
        {
            if ((i + 1) > PlayerPrefs.GetInt("UnlockLevel"))
            {
                Color v_Color = new Color(253 / 255f, 4 / 253f, 4 / 253f, 255 / 255f);
                list_Btn[i].GetComponent<Image>().color = v_Color;
            }
        }
    }
    /// <summary>
    /// Relies on a fixed hierarchy under each button's child 0. Its child 1 takes the "ROOM n"
    /// label. Its child 0 is an info block, shown once First_Unlock is 1, holding Second in child
    /// 0, MiniSecond in child 2 and a star group in child 3. The group's child 0 is always shown,
    /// and one of its children 1 to 3 is added for a Star value of 1 to 3.
    /// </summary>
    void Set_Info()
    {
        for (int i = 0; i < list_Btn.Count; i++)
        {
            list_Btn[i].transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "ROOM " + (i + 1).ToString();
            string v_First = "First_Unlock" + (i + 1).ToString();
            if (PlayerPrefs.GetInt(v_First) == 1)
            {
                string v_Second = "Second" + (i + 1).ToString();
                string v_MiniSecond = "MiniSecond" + (i + 1).ToString();
                list_Btn[i].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(v_Second).ToString();
                list_Btn[i].transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = PlayerPrefs.GetInt(v_MiniSecond).ToString();
                list_Btn[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                // The last button, level 12, also hides its own child 1 and shows child 2 once its
                // First_Unlock is set.
                if (i.Equals(11))
                {
                    list_Btn[i].transform.GetChild(1).gameObject.SetActive(false);
                    list_Btn[i].transform.GetChild(2).gameObject.SetActive(true);
                }
                string v_Star = "Star" + (i + 1).ToString();
                list_Btn[i].transform.GetChild(0).GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(true);
                switch (PlayerPrefs.GetInt(v_Star))
                {
                    case 1:
                        list_Btn[i].transform.GetChild(0).GetChild(0).GetChild(3).GetChild(1).gameObject.SetActive(true);
                        break;
                    case 2:
                        list_Btn[i].transform.GetChild(0).GetChild(0).GetChild(3).GetChild(2).gameObject.SetActive(true);
                        break;
                    case 3:
                        list_Btn[i].transform.GetChild(0).GetChild(0).GetChild(3).GetChild(3).gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
