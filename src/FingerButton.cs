/*
 * Tutorial button that calls TutorialNew.ChooseFinger on click.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class FingerButton : ContinousButton
{	
    public override void Start()
    {
        base.Start();
    }

    public override void onClick()
    {
        base.onClick();
        TutorialNew.instance.ChooseFinger();
    }
}
