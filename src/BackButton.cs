/*
 * Back button that replays a full press, click and release on the linked PauseButton, and fires
 * itself when the pad cancel button is pressed.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class BackButton : ContinousButton
{
    public PauseButton pauseButton;

    public override void Start()
    {
        base.Start();
    }

    public override void onClick()
    {
        base.onClick();
        pauseButton.onTouchDown();
        pauseButton.onClick();
        pauseButton.onTouchUp();
    }
	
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
