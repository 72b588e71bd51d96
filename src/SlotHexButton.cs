/*
 * A save-slot hexagon in the slot menu. Start picks the empty or filled texture from the saved
 * name. On a hit, an empty slot opens the name popup and hands itself to it. A filled slot is
 * selected on the first hit and loads the main menu on the second. The slot menu's check value is
 * 1 while a filled slot is selected and 0 after UnSelect.
 */
using UnityEngine;

public class SlotHexButton : MonoBehaviour
{
	public GameObject namePopup;
	public GameObject glow;
	public int slotIndex = 0;
	public NameTextSlotMenu nameText;
		
	bool _empty = true;
	public Texture emptyTextue;
	public Texture nonEmptyTexture;
	Saver _saver;
	Character _character;
	string sceneToLoad = "MainMenu";
	bool _selected = false;
	PopUpNameCommponent _namePopUpComponent;
	MeshRenderer _renderer;
	
	static SlotHexButton _curSelected = null;
	
	public AudioClip click;
	AudioSource _audioSource;
	
	TextMesh playTextMesh;
	
	void Start ()
	{
		Transform playTextTrans = gameObject.transform.Find("PLAY");
		
		if(playTextTrans)
		{
			playTextMesh = playTextTrans.GetComponent<TextMesh>();
			playTextMesh.gameObject.active = false;
		}
		_saver = Saver.Instance;
		// Needs a scene object named GUIAudioSource that has an AudioSource.
		_audioSource = GameObject.Find("GUIAudioSource").GetComponent<AudioSource>();
		_namePopUpComponent = namePopup.GetComponent<PopUpNameCommponent>();
	
		_renderer = GetComponent<MeshRenderer>();
		
		// A slot counts as filled when the name saved for its index is not empty.
		if(_saver.GetName(slotIndex)!=string.Empty)
		{
			_empty = false;
			_renderer.material.mainTexture = nonEmptyTexture;
		}
		else
		{			
			_renderer.material.mainTexture = emptyTextue;
		}
		
		if(namePopup.active) namePopup.SetActiveRecursively(false);
		
		_character = (Character)FindObjectOfType(typeof(Character));
		
		if(glow)
			glow.SetActiveRecursively(false);
	}
	
	void PlayClick()
	{
		Play(click);
	}
	
	void Play(AudioClip audioClip)
	{
		// A clip is skipped while the shared source is still playing, so one click never cuts off
		// another sound.
		if(audioClip && !_audioSource.isPlaying){
			_audioSource.clip = audioClip;
			_audioSource.Play();
		}
	}
	
	#region gamepad
	
	public void ButtonClickPad()
	{
		
		// Only one slot stays selected: the slot menu's previous slot, if it is a different one,
		// is unselected before this one is hit.
		if(GUIScriptSlots.instance.slotButton != null && GUIScriptSlots.instance.slotButton != this)
			GUIScriptSlots.instance.slotButton.UnSelect();
		OnHit();
		GUIScriptSlots.instance.slotButton = this;
	}
	public void LostFocusPad()
	{
		
	}
	public void OnFocusPad()
	{
		GamePadButtonsList.instance.selectionMult = 1.7f;
	}
	public void AnalogPad(System.Object p)
	{
		GamePadButtonsList.instance.AnalogMoved((Vector2)p);
	}
	
	#endregion
	
	public bool CheckButtonClickEnable()
	{
		return !namePopup.active;
	}
	
	public void OnHit()
	{
		
		// While the name popup is open, every hit is ignored.
		if(!namePopup.active)
		{
			PlayClick();
			glow.SetActiveRecursively(true);		
			if(_empty)
			{
			
				// The current slot is set before the popup opens, so the name typed there is saved
				// to this slot.
				_saver.SetSlotName(slotIndex);
				if(nameText)
				{
					nameText.showHints = false;
					nameText.UnSetText();
				}
				
				namePopup.SetActiveRecursively(true);
				
				_namePopUpComponent.SetSlotButton(this);
				
				_character.slotsMenuExchange = true;

			}
			else
			{
				if(playTextMesh) playTextMesh.gameObject.active = true;
				// A second hit on an already selected slot rebuilds the creature from it and loads the game.
				if(_selected)
				{
					_character.Reset();
					LevelToLoadContainer.instance.level = sceneToLoad;
					StartCoroutine(MADwhiteFade.Instance.loadWithFadeIn());
				}
				else
				{
					GUIScriptSlots.instance.check = 1;
					
					_selected = true;
					_saver.SetSlotName(slotIndex);
					
				
					if(nameText) nameText.SetText(_saver.GetName());
					
					_character.slotsMenuExchange = true;
					_curSelected = this;
				}
				
			}
		}
	}
	/// <summary>
	/// Called once a name has been saved: marks the slot filled, makes it current and loads the
	/// main menu through the fade.
	/// </summary>
	public void SetAsNonEmpty()
	{
		_empty = false;
		_saver.SetSlotName(slotIndex);
		
		
		LevelToLoadContainer.instance.level = sceneToLoad;
		StartCoroutine(MADwhiteFade.Instance.loadWithFadeIn());
	}
	
	public void UnSelect()
	{
		
		_selected = false;
		if(playTextMesh) playTextMesh.gameObject.active = false;
		GUIScriptSlots.instance.check = 0;
		glow.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Shows the hints again, then returns the slot to its empty state.
	/// </summary>
	public void CancelPopup()	
	{
		if(nameText)
		{
			nameText.showHints = true;
					
		}
		SetAsEmpty();
	
	}
	
	/// <summary>
	/// Restores the empty texture and clears the name text; UnSelect then resets the check value
	/// and hides the glow.
	/// </summary>
	public void SetAsEmpty()
	{
		_empty = true;
		_renderer.material.mainTexture = emptyTextue;
		
		if(nameText)
		{
			nameText.UnSetText();
		}
	
		UnSelect();
		
	}
}
