/*
 * On pad cancel, passes the press to the text field while that field has pad focus, and closes the
 * popup only otherwise; Escape closes it either way.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class CancelButtonNameInput : CancelButton
{
    public TextField textField;

    public override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            onClick();
        if (GamePadButtonsList.CancelButtonPressed())
        {
			if(!textField.GetIsFocusedPad)
			{
				onClick();
			}
			else
			{
				textField.ButtonClickPad();
			}
        }
    }
}
