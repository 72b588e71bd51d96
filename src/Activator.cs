/*
 * Activates its parent's whole hierarchy at start and on camera activation, and deactivates it on
 * camera deactivation while switching itself back on so later camera messages still arrive.
 */
using UnityEngine;

public class Activator : MonoBehaviour 
{
	

    public virtual void OnCameraActivate()
    {
        transform.parent.gameObject.SetActiveRecursively(true);
    }
    public virtual void OnCameraDeactivate()
    {
        transform.parent.gameObject.SetActiveRecursively(false);
        gameObject.active = true;
    }
    protected virtual void Start()
    {
        // Snapping to the parent's origin ties this trigger to the parent's position.
        transform.localPosition = Vector3.zero;

        transform.parent.gameObject.SetActiveRecursively(true);
    }
	
}
