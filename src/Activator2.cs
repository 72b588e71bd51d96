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
            // Deactivation also activates the grandparent, so nothing is ever hidden through this
            // class.
            transform.parent.parent.gameObject.SetActiveRecursively(true);
            gameObject.active = true;
        }
    }
}
