/*
 * Plays glass-shatter and footstep sounds and restarts pooled effect objects held in five lists
 * that are set in the Inspector. Each list has its own counter. Each Set_Eff method takes the next
 * of the first three entries in its list, switches it off and on again so the effect starts over,
 * and then advances the counter. Set_Dis hides every entry in all five lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class Body_HeroUI : MonoBehaviour
{
    /// <summary>
    /// Next index into Eff1. It takes the values 0 to 2 and returns to 0 after the third call, so
    /// the calls use entries 0, 1, 2, 0, 1 and so on. The other counters follow the same rule for
    /// their lists.
    /// </summary>
    private int count1;
    private int count2_1;
    private int count2_2;
    private int count2_3;
    private int count3;

    /// <summary>
    /// Each effect list needs at least three entries, because the counters index up to 2. Any
    /// entries past the third are reached only by Set_Dis.
    /// </summary>
    public List<GameObject> Eff1 = new List<GameObject>();
    public List<GameObject> Eff2_1 = new List<GameObject>();
    public List<GameObject> Eff2_2 = new List<GameObject>();
    public List<GameObject> Eff2_3 = new List<GameObject>();
    public List<GameObject> Eff3 = new List<GameObject>();

    /// <summary>
    /// Turns off every effect object in all five lists, including any beyond the first three.
    /// </summary>
    public void Set_Dis()
    {
        for (int i = 0; i < Eff1.Count; i++)
        {
            Eff1[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Eff2_1.Count; i++)
        {
            Eff2_1[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Eff2_2.Count; i++)
        {
            Eff2_2[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Eff2_3.Count; i++)
        {
            Eff2_3[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Eff3.Count; i++)
        {
            Eff3[i].gameObject.SetActive(false);
        }
    }

    public void Set_Eff1()
    {
        // The wrap is checked before indexing, so a counter left at 3 by the previous call becomes
        // 0 here.
        if (count1 > 2)
        {
            count1 = 0;
        }

        MusicManager.Instance.Glass_Shatter();

        // Deactivating first means an entry that is still playing is restarted rather than left
        // running.
        Eff1[count1].gameObject.SetActive(false);
        Eff1[count1].gameObject.SetActive(true);
        count1 += 1;
    }

    public void Set_Eff2_1()
    {
        MusicManager.Instance.Glass_Shatter();

        if (count2_1 > 2)
        {
            count2_1 = 0;
        }

        Eff2_1[count2_1].gameObject.SetActive(false);
        Eff2_1[count2_1].gameObject.SetActive(true);
        count2_1 += 1;
    }

    public void Set_Eff2_2()
    {
        MusicManager.Instance.Glass_Shatter();

        if (count2_2 > 2)
        {
            count2_2 = 0;
        }

        Eff2_2[count2_2].gameObject.SetActive(false);
        Eff2_2[count2_2].gameObject.SetActive(true);
        count2_2 += 1;
    }

    public void Set_Eff2_3()
    {
        MusicManager.Instance.Glass_Shatter();

        if (count2_3 > 2)
        {
            count2_3 = 0;
        }

        Eff2_3[count2_3].gameObject.SetActive(false);
        Eff2_3[count2_3].gameObject.SetActive(true);
        count2_3 += 1;
    }

    public void Set_Eff3()
    {
        MusicManager.Instance.Glass_Shatter();

        if (count3 > 2)
        {
            count3 = 0;
        }

        Eff3[count3].gameObject.SetActive(false);
        Eff3[count3].gameObject.SetActive(true);
        count3 += 1;
    }

    /// <summary>
    /// Plays a footstep sound and does nothing else.
    /// </summary>
    public void Foot()
    {
        MusicManager.Instance.Foot();
    }
}
