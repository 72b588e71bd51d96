/*
 * Tutorial button that jumps to the move step. When it is used from the pad, by a pad click or by
 * pad cancel, it first stores control mode 2. Like the other tutorial buttons, it shows the
 * hardware cursor while the pointer is over it and the particle cursor after it leaves.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class DontKnowButton : ContinousButton
{
    public override void Start()
    {
        base.Start();
    }

    public override void onClick()
    {
        base.onClick();
        TutorialNew.instance.JumpToMove();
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
		GUIScript.instance.accel = 2;
		Saver.Instance.SetAccelerometer(GUIScript.instance.accel);
    }
	
    public override void Update()
    {
        if (GamePadButtonsList.CancelButtonPressed())
		{
			GUIScript.instance.accel = 2;
			Saver.Instance.SetAccelerometer(GUIScript.instance.accel);
            onClick();
            onTouchUp();
		}
    }
}
