/*
 * Tutorial button that jumps to path selection on click. It shows the hardware cursor while the
 * pointer is over it and the particle cursor after the pointer leaves.
 */
using UnityEngine;

[RequireComponent(typeof (GUITexture))]
public class KnowButton : ContinousButton
{
	public override void Start ()
	{
		base.Start();
	}
	
	public override void onClick ()
	{
		base.onClick();				
		TutorialNew.instance.JumpToPathSelection();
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
}
