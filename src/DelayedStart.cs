using System.Collections;
using UnityEngine;

/// <summary>
/// Use this script for gameobjects, that must be present on scene but invisible at start. 
/// Visibility switched on in a while after start.
/// </summary>
public class DelayedStart : MonoBehaviour
{
    /// <summary>
    /// Gameobjects gonna be delay started.
    /// </summary>
    public GameObject[] startMe;
    
    /// <summary>
    /// The interval.
    /// </summary>
    public float interval;

    /// <summary>
    /// When script instance is being loaded.
    /// </summary>
    public void Start()
    {
        StartCoroutine("DelayMe");
    }

    /// <summary>
    /// Delay onto script.
    /// </summary>
    /// <returns>Iterator block.</returns>
    private IEnumerator DelayMe()
    {
        // Hidden in the first Start frame, so the objects are inactive for the whole interval, in
        // seconds.
        SetVisible(false);
        // An interval of zero or less still waits about one frame before the objects are shown.
        yield return new WaitForSeconds(interval);
        SetVisible(true);
    }

    /// <summary>
    /// Sets the visibility of gonnebe gameobjects.
    /// </summary>
    /// <param name="visible">Visibility of an objects.</param>
    protected void SetVisible(bool visible = true)
    {
        // A null entry in startMe throws here and stops the coroutine.
        for (int i = 0; i < startMe.Length; i++)
        {
            startMe[i].SetActive(visible);
        }
    }
}
