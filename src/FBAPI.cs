/*
 * Keeps one FBAPI across scene loads, and a later copy destroys itself in Awake. It logs named app
 * events and shares or opens the store page, whose address is built on each use from the running
 * app's identifier.
 */
using UnityEngine;
using Facebook.Unity;

public class FBAPI : MonoBehaviour
{
    public static FBAPI Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            DestroyImmediate(gameObject);
    }

    private string Link_Store
    {
        get { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }
    }

    public void PostEvent_String(string name)
    {
        FB.LogAppEvent(name);
    }

    public void OnClickShare()
    {
        FB.ShareLink(new System.Uri(Link_Store));
    }

    public void Ratting()
    {
        Application.OpenURL(Link_Store);
    }
}
