using System.Collections.Generic;
using UnityEngine;

public class DTimeLevel : ScriptableObject
{
    // Listed time in seconds of each level, index 0 for level 1.
    public List<int> list_Time = new List<int>();
}
