/*
 * Tutorial button that calls TutorialNew.Accept on click. It shows the hardware cursor while the
 * pointer is over it and restores the particle cursor when the pointer leaves.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class AcceptButton : ContinousButton
{
    public override void Start()
    {
        base.Start();
    }

    public override void onClick()
    {
        base.onClick();
        TutorialNew.instance.Accept();
    }

    public override void onEnter(Vector2 pos)
    {
        base.onEnter(pos);
		GfxCursor.Instance.SetCursor(GfxCursor.GfxCursorType.Hardware);
    }

    public override void OnLeave(Vector2 pos)
    {
        base.OnLeave(pos);
		GfxCursor.Instance.SetCursor(GfxCursor.GfxCursorType.Particle);
    }
	
    public override void ButtonClickPad()
    {
        base.ButtonClickPad();
		// A click from the pad also stores control mode 2.
		GUIScript.instance.accel = 2;
		Saver.Instance.SetAccelerometer(GUIScript.instance.accel);
    }
}
