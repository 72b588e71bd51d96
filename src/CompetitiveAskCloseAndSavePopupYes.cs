/*
 * Closes the competitive question, saves the inverse of the check box and leaves the mode as it
 * is; the empty Update ignores pad cancel.
 */
using UnityEngine;

public class CompetitiveAskCloseAndSavePopupYes : CloseGameObjectButton
{
    public CheckBoxButton checkBoxToSave;

    public override void onClick()
    {
        Saver.Instance.SetCompetitiveAskPopup(!checkBoxToSave.state);
		base.onClick();
    }
	
    public override void Update()
    {
    }

}
