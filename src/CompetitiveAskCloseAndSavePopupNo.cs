/*
 * Closes the competitive question, saves the inverse of the check box and switches competitive
 * mode off.
 */
using UnityEngine;

public class CompetitiveAskCloseAndSavePopupNo : CloseGameObjectButton
{
    public CheckBoxButton checkBoxToSave;

    public override void onClick()
    {
        Saver.Instance.SetCompetitiveAskPopup(!checkBoxToSave.state);
		base.onClick();
		CompetitiveAction.instance.ForceNo();
    }
}
