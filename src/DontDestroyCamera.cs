/*
 * Persistent camera singleton that fits a 16:9 area into wider screens and shifts the GUI
 * transforms to center it. It also sets the screen's landscape orientation from the device
 * orientation, with the left and right mapping swapped on listed device models.
 */
using UnityEngine;

public class DontDestroyCamera : MonoBehaviour 
{
    static DontDestroyCamera instance = null;
    public float aspect;
    public float screenWidth;
    public float screenHeight;
    public float screenX;
    
    public bool needLandscapeModeAdjust = false;

    public static DontDestroyCamera Instance
    {
        get
        {
            // Lazy lookup for callers that run before Awake, and the found instance is laid out
            // immediately.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(DontDestroyCamera)) as DontDestroyCamera;
                if (instance != null) instance.Check();
            }
            return instance;
        }
    }

    
	void Awake()
	{
       DontDestroyOnLoad(gameObject);
       instance = this;

       // The listed device model substrings select the swapped left and right landscape mapping in
       // Update.
       needLandscapeModeAdjust = SystemInfo.deviceModel.Contains("KFAPWA") ||
                                 SystemInfo.deviceModel.Contains("KFAPWI") ||
                                 SystemInfo.deviceModel.Contains("KFTHWA") ||
                                 SystemInfo.deviceModel.Contains("KFTHWI") ||
                                 SystemInfo.deviceModel.Contains("KFSOWI");

       Check();
	}

    
    float oldSreenWidth;
    float oldScreenHeight;
    public void Check()
    {
        // The layout is recomputed only when the screen size changes; the cached sizes start at
        // zero, so the first call always runs.
        if (oldSreenWidth == Screen.width && oldScreenHeight == Screen.height)
        {
            return;
        }

        screenWidth = Screen.width;
        screenHeight = Screen.height;

        oldSreenWidth = screenWidth;
        oldScreenHeight = screenHeight;

        screenX = 0;
        Saver.guiTransform.x = Saver.guiTransform3.x = 0;
        aspect = (float)Screen.width / Screen.height;
        // Wider than 16:9 gives a centered 16:9 area: 2560x1080 gives a width of floor(1080*16/9)
        // = 1920, a screenX of 320 and a GUI x of -320.
        if (aspect > 16.0f / 9.0f)
        {
            screenWidth = Mathf.Floor(screenHeight * (16.0f / 9.0f));
            screenX = (0.5f * (Screen.width - screenWidth));
            
            Saver.guiTransform.x = -screenX;
            Saver.guiTransform3.x = -screenX;
        }  
    }




    void Update()
    {
        // Orientation is left alone in levels 6 to 21 while a GUIScript exists and the saved
        // accelerometer setting is 1.
        if (Application.loadedLevel >= 6 && Application.loadedLevel <= 21 && GUIScript.instance != null && Saver.Instance.GetAccelerometer() == 1)
            return;

        if (needLandscapeModeAdjust)
        {
            // Only the two landscape orientations are handled, so portrait and flat orientations
            // keep the current screen orientation.
            switch (Input.deviceOrientation)
            {              
                case DeviceOrientation.LandscapeRight:
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    break;
                case DeviceOrientation.LandscapeLeft:
                    Screen.orientation = ScreenOrientation.LandscapeRight;
                    break;
            }
        }
        else
        {            switch (Input.deviceOrientation)
            {
                case DeviceOrientation.LandscapeLeft:
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    break;
                case DeviceOrientation.LandscapeRight:  
                    Screen.orientation = ScreenOrientation.LandscapeRight;
                    break;
            }
        }
    }
}
