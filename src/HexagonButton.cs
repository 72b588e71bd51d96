/*
 * Drives one level hexagon in the menu. Select checks whether the level may be played, marks this
 * hex current and unmarks the other buttons. Update then animates a bigger hex, the glow and the
 * color alphas toward the selected or deselected look each frame. Colors and textures come from a
 * ColorPickerForGlow on the parent and are applied once, on the first Update. While the bigger hex
 * is shown, gamepad accept plays the level and cancel deselects it.
 */
using UnityEngine;

public class HexagonButton : MonoBehaviour
{
	/// <summary>
	/// Dictionary key for the label shown on select, and the level name handed to the loader by
	/// PlayLevel.
	/// </summary>
	public string level;

	public GameObject glow;
	public TextMesh line1;

	public MeshRenderer[] renderers;
	public MeshRenderer[] fontsRenderers;
	public bool isTutorial = false;
	/// <summary>
	/// Level whose completion in Head's record unlocks this one in CanIPlay.
	/// </summary>
	public int previousLevel;
	/// <summary>
	/// Compared with the demo cap in CanIPlay and used by SetColor to show the hex as passed.
	/// </summary>
	public int thisLevel;
	Head head;
	public Transform biggerHex;
	
	public MeshRenderer shadowRenderer;
	public bool worldExpansion = false;
	bool _selected = false;
	ColorPickerForGlow _colorPickerForGlow;
	Color color;
	Color fontColor;
	Color _shadowColor;
	MenuSoundPlayer _menuSoundPlayer;
	/// <summary>
	/// When set, the shadow alpha follows the glow alpha until that fade ends, and then it clears
	/// itself.
	/// </summary>
	bool _fadeShadow = false;
	/// <summary>
	/// _selected picks the direction of the animation; currentHex keeps Update animating until a
	/// shrink finishes.
	/// </summary>
	bool currentHex = false;
	public HexagonButton[] otherButtons;
	public Texture2D buttonTexture;
	public float changeValue = 0.02f;
	/// <summary>
	/// Defers SetColor to the first Update, so it runs after Start has cached the picker and Head.
	/// </summary>
	bool _first = true;
	
	/// <summary>
	/// Renderers whose material uses this shader are tinted through _TintColor; all others are
	/// tinted through _Color.
	/// </summary>
	Shader glowShader;
	
	/// <summary>
	/// Two scene roots that shrink together while a hex is selected and grow back afterwards.
	/// </summary>
	GameObject[] miniHexRoots;
	
	
	public bool IsSelected{
		get{
			return _selected;
		}
		
	}

	
	/// <summary>
	/// Needs a parent with ColorPickerForGlow and MenuSoundPlayer, and scene objects named menuAnim
	/// and Menu Plane. Starts the glow and shadow alphas at zero, and collapses and hides the
	/// bigger hex.
	/// </summary>
	void Start ()
	{
		glowShader = Shader.Find("Particles/Additive");
		
		miniHexRoots = new GameObject[2];
		miniHexRoots[0] = GameObject.Find("menuAnim");
		miniHexRoots[1] =GameObject.Find("Menu Plane");
		glow.SetActiveRecursively(false);
		
		_colorPickerForGlow = transform.parent.GetComponent<ColorPickerForGlow>();
		
		color = _colorPickerForGlow.glowColor;
		
		
		_shadowColor= shadowRenderer.material.color;
		
		fontColor = _colorPickerForGlow.fontColor;
		
		color.a = 0;
		
		_shadowColor.a = color.a;
		
		shadowRenderer.material.color=_shadowColor;

		_menuSoundPlayer = transform.parent.GetComponent<MenuSoundPlayer>();
		
		biggerHex.localScale = Vector3.zero;
		if(biggerHex.gameObject.active)
			biggerHex.gameObject.SetActiveRecursively(false);
		// Head may be null here; CanIPlay then refuses non-tutorial levels unless the demo,
		// developer or unlock flags decide first.
		head = Head.instance;
		
		// The hint text is optional, and each use of it checks for null.
		GameObject hintTextObject = GameObject.Find("HintText");
		if(hintTextObject != null)
		{
			hintText = hintTextObject.GetComponent<HintTextSlotMenu>();
		}
		
	}
	
	void Update ()
	{
		if(_first)
		{
			SetColor();
			_first = false;
		}
		if(currentHex)
		{
		    if(_selected)
			{
				if(!glow.active)
				{
					glow.SetActiveRecursively(true);
				}
				
				// Accept and cancel are read only once the bigger hex is already active, that is,
				// from the frame after it is shown.
				if(!biggerHex.gameObject.active)
				{
					biggerHex.gameObject.SetActiveRecursively(true);
				}
				else
				{
					if(GamePadButtonsList.AcceptButtonPressed())
						PlayLevel();
					if(GamePadButtonsList.CancelButtonPressed())
						UnSelect();
				}
				
				// Grows until the hex reaches targetLevelScale and alpha is full; Unity's Vector3
				// inequality compares approximately.
				if(biggerHex.localScale!=Vector3.one*targetLevelScale||color.a<1)
				{
					// Each frame closes 7·deltaTime of the remaining gap: at 60 fps, about 12%.
					Vector3 hexScale = Vector3.Lerp(biggerHex.localScale,Vector3.one*targetLevelScale,(Time.deltaTime*7));
					biggerHex.localScale = hexScale;
					
					// The first root's scale is the reference; both roots move toward 0.4 at a
					// slower rate than the hex.
					Vector3 miniScale = Vector3.Lerp(miniHexRoots[0].transform.localScale, new Vector3(0.4f, 0.4f, 0.4f), (Time.deltaTime*4));
					foreach(GameObject miniRoot in miniHexRoots)
						miniRoot.transform.localScale = miniScale;
					// Alpha is twice the scale: scale 0.3 gives 0.6, and with the default target
					// of 0.5 alpha reaches 1 as the hex reaches full size.
					color.a = biggerHex.localScale.x*2;
					if(color.a >=1)
					{
						color.a = 1;
					}
					fontColor.a = color.a;
					foreach(MeshRenderer rend in renderers)
					{
						if(rend.material.shader != glowShader)
						{
							rend.material.SetColor("_Color", color);
						}else{
							rend.material.SetColor("_TintColor", color);
						}
						
					}
					foreach(MeshRenderer rend in fontsRenderers)
					{	
						rend.material.SetColor("_Color",fontColor);
					}
					
					if(_fadeShadow)
					{
						// As in the fade-out branch, alpha is updated before it is applied.
						_shadowColor.a =color.a;
						shadowRenderer.material.color = _shadowColor;
						
					
						if(color.a>=1)
						{

							_fadeShadow = false;
						}
						
					}
					
					
				}
				
			}
			else
			{
			
				// Shrinks until the scale is within 0.05 of zero and alpha is at most 0.01.
				if(Vector3.Distance(biggerHex.localScale,Vector3.zero) >0.05f || color.a >0.01f)
				{
	
			
					Vector3 hexScale = Vector3.Lerp(biggerHex.localScale, Vector3.zero,(Time.deltaTime*7));
					biggerHex.localScale = hexScale;
					
					Vector3 miniScale = Vector3.Lerp(miniHexRoots[0].transform.localScale, Vector3.one, (Time.deltaTime*4));
					foreach(GameObject miniRoot in miniHexRoots)
						miniRoot.transform.localScale = miniScale;

					// Here alpha tracks the scale one to one, so a shrink from 0.5 drops alpha
					// from 1 to about 0.44 on the first frame at 60 fps.
					color.a = biggerHex.localScale.x;
					if(color.a<=0)
					{
						color.a = 0;
						
					}
					fontColor.a = color.a;
					
				
		
					foreach(MeshRenderer rend in renderers)
					{
						if(rend.material.shader != glowShader)
						{
							rend.material.SetColor("_Color", color);
						}else{
							rend.material.SetColor("_TintColor", color);
						}					 
						
					}
					foreach(MeshRenderer rend in fontsRenderers)
					{	
						rend.material.SetColor("_Color",fontColor);
					}
					
					if(_fadeShadow)
					{
						_shadowColor.a =color.a;
						shadowRenderer.material.color = _shadowColor;
						
					
						if(color.a<=0)
						{
							_fadeShadow = false;
							
						}
						
					}
					
				}
				else
				{
					
					// Once shrunk, hides the glow and the bigger hex and stops animating until the
					// next Select.
					glow.SetActiveRecursively(false);
					biggerHex.gameObject.SetActive(false);
					
					currentHex = false;	
				}
			}
		}


	}
	
	/// <summary>
	/// Order matters. The tutorial is always playable, and the demo caps levels above 2 even for
	/// developers. The developer or unlock flags then open all remaining levels. Otherwise the
	/// previous level must be completed, and without a Head nothing opens.
	/// </summary>
	public bool CanIPlay()
	{
		if(isTutorial)
			return true;
		
		if(Saver.isDemo && thisLevel >2)
			return false;
		
		if(Saver.isDeveloper || Saver.unlockAllLevels)
			return true;
		
		if(head == null)
			return false;
		
		return head.completedLevel.IsLevelCompleted(previousLevel);
	}
	
	
	/// <summary>
	/// On success: sets the label, plays the sound, swaps the texture, unmarks every non-null other
	/// button and clears the hint. On failure: shows hint 2 and plays the unavailable sound.
	/// Returns the selected flag, which keeps its old value on failure.
	/// </summary>
	public bool Select()
	{
		
		if(CanIPlay())
		{
			line1.text = Dict.GetFromDictionary(level).ToUpper();
			_menuSoundPlayer.Play();
			_selected = true;
			currentHex = true;
			renderers[0].material.mainTexture = buttonTexture;
			
			foreach(HexagonButton but in otherButtons)
			{
				if(but==null)
				{
					continue;
				}
				
				// uncurrent also clears currentHex, so those buttons stop animating at once.
				but.uncurrent();
			}
			if(hintText != null)
			{
				hintText.SetText(-1);
			}
		}
		else
		{
			if(hintText != null)
			{
				hintText.SetText(2);
			}
			
			
			_menuSoundPlayer.UnavailablePlay();
		}
		
		
		return _selected;
	}
	
	public void uncurrent()
	{
		currentHex = false;
		UnSelect();
	}
	
	public void UnSelect()
	{
	  _selected = false;
	  _menuSoundPlayer.PlayFadeOut();
	}
	
	/// <summary>
	/// Stores the level name for the loader, then starts the faded scene load.
	/// </summary>
	public void PlayLevel()
	{
		
			_menuSoundPlayer.Play();			
			LevelToLoadContainer.instance.level = level;
			StartCoroutine(MADwhiteFade.Instance.loadWithFadeIn());
	}
	
	/// <summary>
	/// Tutorial hexes take the passed look from level 0's completion, and playable hexes from their
	/// own level. All others get the unavailable color and texture. Tutorial and playable hexes
	/// also enable the renderer of a scene object named after this one with -sel appended, if one
	/// exists.
	/// </summary>
	void SetColor()
	{
		if(isTutorial)
		{
			if(head != null && head.completedLevel.IsLevelCompleted(0))
			{
				SetColor(_colorPickerForGlow.passedLevelColor);
				SetTexture(_colorPickerForGlow.passsedLevelTexture);
			}
			else
			{
				SetColor(_colorPickerForGlow.tutorialColor);
				SetTexture(_colorPickerForGlow.normalLevelTexture);
			}
			
			GameObject selSibling = GameObject.Find(name+"-sel");
			if(selSibling)
			{
				selSibling.GetComponent<Renderer>().enabled = true;
			}
		}
		else if(CanIPlay())
		{
			if(head != null && head.completedLevel.IsLevelCompleted(thisLevel))
			{
				SetColor(_colorPickerForGlow.passedLevelColor);
				SetTexture(_colorPickerForGlow.passsedLevelTexture);
			}
			else
			{
				SetColor(_colorPickerForGlow.normalLevelColor);
				SetTexture(_colorPickerForGlow.normalLevelTexture);
			}
			
			
			GameObject selSibling = GameObject.Find(name+"-sel");
			if(selSibling)
			{
				selSibling.GetComponent<Renderer>().enabled = true;
			}
		}
		else
		{
			SetColor(_colorPickerForGlow.unavailableLevelColor);
			SetTexture(_colorPickerForGlow.unavilableLevelTexture);
		}
	}
	
	void SetTexture(Texture texture)
	{
		// A null texture leaves the current one in place.
		if(texture)
			GetComponent<Renderer>().material.mainTexture = texture;
	}
	
	void SetColor(Color col)
	{
		GetComponent<Renderer>().material.SetColor("_TintColor",col);
	}
	
	public void SetFadeShadow()
	{
		_fadeShadow = true;
	}
	
	
	HintTextSlotMenu hintText;
	
	/// <summary>
	/// With the default 0.5, the doubled scale brings alpha to 1 just as the hex reaches full size.
	/// </summary>
	public float targetLevelScale = 0.5f;

	#region gamepad
	
	/// <summary>
	/// Gamepad hooks: a press selects the hex, focus sets the selection multiplier to 1.7, and
	/// analog input is forwarded as a Vector2.
	/// </summary>
	public void ButtonClickPad()
	{
		Select();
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
	
}
