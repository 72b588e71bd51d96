/*
 * Closes the help popup and saves the inverse of the check box, so a ticked box saves false. The
 * competitive question is then shown only if it is enabled in Saver and competitive mode is on.
 */
using UnityEngine;

public class CloseAndSaveHeloPopup : CloseGameObjectButton
{
    public CheckBoxButton checkBoxToSave;

    public override void onClick()
    {
        Saver.Instance.SetHelpPopup(!checkBoxToSave.state);
		base.onClick();
		if(CompetitiveAskPopup.instance)CompetitiveAskPopup.instance.gameObject.SetActiveRecursively(Saver.Instance.GetCompetitiveAskPopup() && CompetitiveAction.competitiveMode);
    }
	
    public override void Update()
    {
    }

}
