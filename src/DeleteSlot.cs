/*
 * Opens the delete confirmation popup, but only while a slot is selected.
 */
using UnityEngine;

public class DeleteSlot : ContinousButton
{
    public GameObject deletePopup;

    public override void onClick()
    {

        if (GUIScriptSlots.instance.slotButton == null)
            return;
        deletePopup.SetActiveRecursively(true);
        base.onClick();
    }
}
