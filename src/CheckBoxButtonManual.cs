/*
 * Check box that also toggles when the pad cancel button is pressed.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class CheckBoxButtonManual : CheckBoxButton
{	
    public override void Update()
    {
        base.Update();
        if(GamePadButtonsList.CancelButtonPressed())
		{
            onClick();
            onTouchUp();
		}
    }
}
