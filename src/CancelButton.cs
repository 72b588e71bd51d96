/*
 * Cancel button of a name popup: on click it tells the slot button of its parent's
 * PopUpNameCommponent to cancel, then hides the parent.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class CancelButton : ContinousButton
{
    PopUpNameCommponent pupN;
    GameObject parent;

    public override void Start()
    {
        // These references must be set before any click, since onClick reads both.
        parent = transform.parent.gameObject;
        pupN = parent.GetComponent<PopUpNameCommponent>();
        base.Start();
    }

    public override void onClick()
    {
        base.onClick();
        pupN.slotButton.CancelPopup();
        parent.SetActiveRecursively(false);
    }

    public override void Update()
    {
        // Escape and pad cancel both close the popup.
        if (Input.GetKeyDown(KeyCode.Escape))
            onClick();
        if (GamePadButtonsList.CancelButtonPressed())
        {
            onClick();
        }
    }
}
