using UnityEngine;

/// <summary>
/// Debug switches shared by the start screen and the levels.
/// </summary>
public class DControlData : ScriptableObject
{
    public bool reset; // wipe all saved data on start
    public bool notDie; // the player ignores every hazard
    public bool onApplicationPause_Off; // no auto pause when the app is backgrounded
}
