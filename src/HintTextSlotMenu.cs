/*
 * Shows a fading hint line on the level-select menu. Start picks the base hint by checking whether
 * any non-tutorial hexagon is playable. SetText queues a line, and Update fades the old one out,
 * swaps the text in and fades it back in.
 */
using UnityEngine;

public class HintTextSlotMenu : MonoBehaviour
{
	private static string[] hints = new string[] {
		"Choose the highlighted hexagon to start the tutorial",
		"Choose one of the hexagons to select level",
		"Level is locked. Please select other hexagon."
	};
	
	private float elapsed;
	private int currentMessage;
	
	public bool showHints = true;
	
	private int currentHint;
	private string nextName = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		Color _color = GetComponent<GUIText>().material.color;
		_color.a = 0.0f;
		GetComponent<GUIText>().material.color = _color;
		
		currentHint = 0;
		foreach(HexagonButton hex in FindObjectsOfType(typeof(HexagonButton)))
		{
			if (hex.isTutorial == false)
			{
				if (hex.CanIPlay())
				{
					currentHint = 1;
					break;
				}
			}
		}

		SetText(currentHint);
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color _color = GetComponent<GUIText>().material.color;
		// Alpha moves 0.05 per frame, so a full fade takes about 20 frames whatever the frame
		// rate.
		if (nextName == string.Empty && _color.a <= 1.0f)
		{
			_color.a += 0.05f;
			GetComponent<GUIText>().material.color = _color;
		}
		
		if (nextName != string.Empty)
		{
			if (_color.a >= 0.0f)
			{
				_color.a -= 0.05f;
				GetComponent<GUIText>().material.color = _color;
			}
			
			if (_color.a <= 0.0f)
			{
				GetComponent<GUIText>().material.color = _color;
				GetComponent<GUIText>().text = nextName;
				nextName = string.Empty;
			}
		}

		// The locked-level message at index 2 reverts to the base hint after 3 seconds.
		if (currentMessage >= 2)
		{
			elapsed += Time.deltaTime;
			if (elapsed > 3f)
				SetText(-1);
		}
	}
	
	public void SetText(int message)  {
		elapsed = 0;
		
		// A negative message restores the base hint chosen in Start. Other values must index the
		// three hints.
		if (message < 0)
			currentMessage = currentHint;
		else
			currentMessage = message;

		nextName = hints[currentMessage];		
	}
}
