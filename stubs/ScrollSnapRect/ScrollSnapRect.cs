// Stand-in for the ScrollSnapRect UI script (paged menu scroll), not the real one: only the page
// to start on.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public int startingPage;
}
