/*
 * Confirms deletion of the selected slot: removes it through Saver, shows the slot button as
 * empty, clears the selection and hides the popup. With no slot selected, nothing happens. Pad
 * accept also confirms.
 */
using UnityEngine;

public class DeletConfirmedButton : ContinousButton
{
    public GameObject deleteConfirmPopup;
    public override void onClick()
    {
        if (GUIScriptSlots.instance.slotButton == null)
            return;

        Saver.Instance.RemoveSlot();
        GUIScriptSlots.instance.slotButton.SetAsEmpty();
        GUIScriptSlots.instance.unselectSlotButton();
        deleteConfirmPopup.SetActiveRecursively(false);
        base.onClick();
    }

    public override void Update()
    {
        if (GamePadButtonsList.AcceptButtonPressed())
            onClick();
    }
}
