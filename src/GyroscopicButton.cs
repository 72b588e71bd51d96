/*
 * Tutorial button that calls TutorialNew.ChooseGyroscopic on click.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class GyroscopicButton : ContinousButton
{	
    public override void Start()
    {
        base.Start();
    }

    public override void onClick()
    {
        base.onClick();
        TutorialNew.instance.ChooseGyroscopic();
    }
}
