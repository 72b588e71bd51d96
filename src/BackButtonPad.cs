/*
 * Back button fired by either pad cancel or pad start, without running the inherited Update.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class BackButtonPad : BackButton
{	
    public override void Update()
    {
        if(GamePadButtonsList.CancelButtonPressed() | GamePadButtonsList.StartButtonPressed())
		{
            onClick();
            onTouchUp();
		}
    }
}
