/*
 * Hides the assigned object on click or on pad cancel; Start disables the button when no object is
 * assigned.
 */
using UnityEngine;

public class CloseGameObjectButton : ContinousButton
{
    public GameObject gObject;

    public override void Start()
    {
        if (!gObject)
            deactivate();
        base.Start();
    }

    public override void onClick()
    {
        if (gObject)
            gObject.SetActiveRecursively(false);
        base.onClick();
    }

    public override void Update()
    {
        if (GamePadButtonsList.CancelButtonPressed())
        {
            onClick();
        }
    }
}
