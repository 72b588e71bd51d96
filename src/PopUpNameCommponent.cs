/*
 * Stores the slot hex button passed to SetSlotButton and exposes it read-only.
 */
using UnityEngine;

public class PopUpNameCommponent : MonoBehaviour
{
	private SlotHexButton _slotHexButton;
	public SlotHexButton slotButton {
		get { return _slotHexButton; }
	}
	
	public void SetSlotButton(SlotHexButton slotHexButton)  {
		_slotHexButton = slotHexButton;
	}
}
