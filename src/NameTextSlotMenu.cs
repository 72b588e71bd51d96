/*
 * Shows the profile name as GUIText, or a welcome line on the main menu, with a shadow mesh whose
 * alpha follows the text. SetText either sets the text at once and makes it visible, or queues it
 * so Update fades out, swaps and fades back in. UnSetText fades both out. After 2 hidden seconds,
 * Update shows the next hint when showHints is set.
 */
using UnityEngine;

public class NameTextSlotMenu : MonoBehaviour
{
	public MeshRenderer shadowRenderer;
	
	private bool _visible;
	
	public bool isMainMenu;
	public bool onAwake;

	public bool showHints = true;

	private int currentHint;
	private string nextName = string.Empty;
	private float elapsed;

	private static string[] hints = new string[] {
		"Choose one of the hexagons to create a new profile",
		"Choose one of the hexagons to select existing profile",
	};
	
	// Use this for initialization
	void Start ()
	{
		// Only the shadow starts transparent, and Update copies the text alpha onto it from the
		// first fade step on.
		Color _color = shadowRenderer.material.color;
		_color.a = 0.0f;
		shadowRenderer.material.color = _color;
		
		if (onAwake)
		{
			_visible = true;
			SetText(Saver.Instance.GetName());
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color _color = GetComponent<GUIText>().material.color;
		Color _colorshadow = shadowRenderer.material.color;
		if (_visible)
		{
			// The fade-in is gated by the shadow alpha. Each step copies the text alpha onto the
			// shadow, so both move together by 0.05 per frame.
			if (nextName == string.Empty && _colorshadow.a <= 1.0f)
			{
				_color.a += 0.05f;
				_colorshadow.a = _color.a;
				GetComponent<GUIText>().material.color = _color;
				shadowRenderer.material.color = _colorshadow;
			}
			
			if (nextName != string.Empty)
			{
				if (_color.a >= 0.0f)
				{
					_color.a -= 0.05f;
					_colorshadow.a = _color.a;
					GetComponent<GUIText>().material.color = _color;
					shadowRenderer.material.color = _colorshadow;
				}
				
				if (_color.a <= 0.0f)
				{
					GetComponent<GUIText>().material.color = _color;
					shadowRenderer.material.color = _colorshadow;
					GetComponent<GUIText>().text = nextName;
					nextName = string.Empty;
				}
			}
		}
		else
		{
			// While hidden, the text alpha drops 0.05 per frame until the shadow reaches zero,
			// then snaps to 0.
			if (_colorshadow.a > 0.0f)
				_color.a -= 0.05f;
			else
				_color.a = 0.0f;
			
			_colorshadow.a = _color.a;
			shadowRenderer.material.color = _colorshadow;
			GetComponent<GUIText>().material.color = _color;
		}
		
		if (_visible == false && showHints)
		{
			elapsed += Time.deltaTime;
			if (elapsed > 2f)
			{
				// Example: with currentHint 0, two hidden seconds move it to hint 1, and the next
				// time it wraps back to 0.
				currentHint = (currentHint + 1) % hints.Length;
				SetText(hints[currentHint]);
			}
		}
		else
			elapsed = 0f;
	}
	
	public void UnSetText()  {
		_visible = false;
	}
	
	public void SetText(string text)  {
		
		// When the text is already visible, the new text is only queued for Update's fade.
		if (_visible)
		{
			if (isMainMenu == false)
				nextName = text;
			else
			{
				// A non-first-time player gets "Welcome back"; otherwise the name is stored as a
				// PlayerPrefs key, a first welcome is shown and the player stops being new.
				if (!Saver.Instance.GetFirstTime())
					nextName = Dict.GetFromDictionary("Welcome back")+" "+text+".";
				else {					
					PlayerPrefs.SetInt(text, 1);					
					Saver.Instance.SetFirstTime(false);
					nextName = Dict.GetFromDictionary("Welcome in The Sparkle Void")+" "+text+".";
				}
			}					
		}
		else
		{
			if (isMainMenu == false)
				GetComponent<GUIText>().text = text;
			else {
				GetComponent<GUIText>().text = Dict.GetFromDictionary("Welcome back") + " " + text;
			}
			
			// nextName is also set, so Update fades the text just set out and then replaces it
			// with the plain text.
			nextName = text;
			_visible = true;
		}
	}
}
