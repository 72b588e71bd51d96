/*
 * Base for level buttons' gamepad hooks. Click and focus loss do nothing by default, focus sets
 * the selection multiplier to 1.3, and analog input is forwarded as a Vector2.
 */
using UnityEngine;
using System;

public class PlayLevelButton : MonoBehaviour {
	
	public virtual void ButtonClickPad()
	{
		
	}
	public virtual void LostFocusPad()
	{
		
	}
	public virtual void OnFocusPad()
	{
		GamePadButtonsList.instance.selectionMult = 1.3f;
	}
	public virtual void AnalogPad(System.Object p)
	{
		GamePadButtonsList.instance.AnalogMoved((Vector2)p);
	}

}
