using UnityEngine;

/// <summary>
/// Works on the grandparent instead of the parent; with twolevel set, nothing is activated or
/// deactivated.
/// </summary>
public class Activator2 : Activator
{
    public bool twolevel = false;

    protected override void Start()
    {
        transform.localPosition = Vector3.zero;
        if (!twolevel)
        {
            transform.parent.parent.gameObject.SetActiveRecursively(true);
        }
    }

    public override void OnCameraActivate()
    {


        if (!twolevel)
        {
            transform.parent.parent.gameObject.SetActiveRecursively(true);
        }
    }

    public override void OnCameraDeactivate()
    {


        if (!twolevel)
        {
            // Deactivating the grandparent recursively also turns this object off, so it is switched
            // back on to keep receiving camera messages.
            transform.parent.parent.gameObject.SetActiveRecursively(false);
            gameObject.active = true;
        }
    }
}
