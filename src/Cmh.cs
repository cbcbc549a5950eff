/*
 * While snap is set, writes a screenshot every timeDelay seconds into folder, which is created at
 * start relative to the working directory.
 */
using UnityEngine;
using System.IO;

public class Cmh : MonoBehaviour
{
    public bool snap;
    private float timecheck;
    public string folder = "ScreenshotFolder";
    public float timeDelay = 1f;

    void Start()
    {
        Directory.CreateDirectory(folder);
    }

    void Update()
    {
        if (snap)
        {
            timecheck += Time.deltaTime;

            if (timecheck >= timeDelay)
            {
                timecheck = 0;

                // Files are named by frame count padded to four digits; for example, frame 37
                // gives "ScreenshotFolder/0037 shot.png".
                string name = string.Format("{0}/{1:D04} shot.png", folder, Time.frameCount);
                ScreenCapture.CaptureScreenshot(name);
            }
        }
    }
}
