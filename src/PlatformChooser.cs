/*
 * Persistent holder of the chosen target platform, which Start forces to Android whatever value is
 * set in the inspector.
 */
using UnityEngine;

public class PlatformChooser : MonoBehaviour
{
    public bool BigFish;
    public bool iTunesShop;
    public static PlatformChooser instance;
    public Platform platform = Platform.Editor;

    void Start()
    {
        DontDestroyOnLoad(this);
        instance = FindObjectOfType(typeof(PlatformChooser)) as PlatformChooser;
		platform = Platform.Android;
    }
}
