/*
 * Saves the typed name into the popup's slot on click or on Return. It then marks that slot
 * filled, which starts loading the main menu, and hides the popup.
 */
using UnityEngine;

[RequireComponent (typeof (GUITexture))]
public class SaveButton : ContinousButton
{
	public TextField textField;
	Saver _saver;	
	
	PopUpNameCommponent pupN;
	GameObject parent;
	
	public override void Start ()
	{
		// The parent must carry PopUpNameCommponent; the slot button hands itself to that
		// component when it opens the popup.
		parent = transform.parent.gameObject;
		pupN = parent.GetComponent<PopUpNameCommponent>();
		_saver = Saver.Instance;
		base.Start();
	}
	
	public override void onTouchDown()
	{
		base.onTouchDown();
	}
	public override void onTouchUp()
	{
		
		base.onTouchUp();
	}
	public override void onClick()
	{
		base.onClick();
		// Resets the character when the slot menu is past phase 1.
		if(Character.instance.GetSlotsMenuPhase() > 1) Character.instance.Reset();
		
		string name = textField.GetName();
		// A name with this fixed prefix sets the unlock-all flag and is saved without the prefix;
		// if nothing is left, the full typed text is kept.
		if(name.StartsWith("idedekude"))
		{
			Saver.unlockAllLevels = true;
			name = name.Replace("idedekude", string.Empty);
			if(string.IsNullOrEmpty(name))
			{
				name = textField.GetName();
			}
		}
		
		_saver.SetName(name, pupN.slotButton.slotIndex);
				
		Head.instance.newGame = true;
		pupN.slotButton.SetAsNonEmpty();
		parent.SetActiveRecursively(false);
	}
	/// <summary>
	/// Replaces the base Update without calling it, so only the Return key is handled here.
	/// </summary>
	public override void Update(){
		
		if(Input.GetKeyDown(KeyCode.Return))
		{
			onClick();
		}
		
	}
}
