/*
 * A name entry field drawn with IMGUI, with a gamepad mode used when the accelerometer setting is
 * 2. In keyboard mode, OnGUI selects all text when the field gains focus and maps Return and
 * Escape to the ok and cancel buttons. In pad mode, ButtonClickPad toggles editing. While editing,
 * Update runs NameInputPad, where the stick cycles the letter before the cursor and buttons insert
 * spaces, delete or move. The cursor blinks by swapping that letter for "_" and back, and GetName
 * restores it. The waitsome coroutine throttles repeated presses.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class TextField:MonoBehaviour
{
	public GUISkin popupSkin;     
	
	public ContinousButton cancelButton;
	public ContinousButton okButton;

	public Rect  rect = new Rect(10, 10, 200, 200);
	public string textValue = "EMPTY";
	public int maxLength = 25;
	
	private bool  state;
	bool firstEnter;
	bool wasFocus;

	bool wait;
	float blink;
	/// <summary>
	/// Holds the code of the letter being cycled, starting at 'A'.
	/// </summary>
	int character=65;
	char blinkChar;
	/// <summary>
	/// waitT sets the repeat delay, 1 - waitT. The delay starts at 0.3 s and shrinks while the same
	/// input repeats.
	/// </summary>
	float waitT;
	int lastButton;
	
	int cursor_pos;
	public int GetCurrentPos { get {return cursor_pos;}}
	
	void  OnEnable()
	{
		// The cursor sits at the end of the value shown, and no letter is hidden under it.
		if(GetNameFromGC.instace)
		{
			if(GetNameFromGC.instace.playerName!=null && GetNameFromGC.instace.playerName!=string.Empty)
				textValue = GetNameFromGC.instace.playerName;
			cursor_pos = textValue.Length;
		}
		else
		{
			textValue = "Player Name";
			cursor_pos = textValue.Length;
			// character starts as the last letter's code, so cycling continues from it.
			character = textValue[cursor_pos-1];
		}
		
		// blinkChar 0 means no letter is hidden under the cursor.
		blinkChar = (char)0;
		firstEnter = true;
		wasFocus  = false;
		wait = false;
		state = false;
	}
	
	void  Update()
	{
		if(Saver.Instance.accelerometer ==2 && state)
		{
			NameInputPad();
		}
	}
	
	void  OnGUI()
	{
		GUI.skin = popupSkin;   
		
		bool escapePressed = Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Escape;
		bool returnPressed = Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return;
		GUI.SetNextControlName("PlayerName");
		// Naming the control lets focus be checked and set by name below.
		textValue = GUI.TextField(rect, textValue, maxLength);
		
		if(Saver.Instance.accelerometer!=2)
		{
			/// workaround
			bool isFocused = GUI.GetNameOfFocusedControl() == "PlayerName";
			// On the frame the field gains focus, all its text is selected.
			if(!wasFocus && isFocused)
			{
				int controlID = GUIUtility.keyboardControl;
				TextEditor textEditor = GUIUtility.GetStateObject(typeof(TextEditor), controlID ) as TextEditor;
				if(textEditor!=null)
					textEditor.SelectAll(); 
			}
			wasFocus = isFocused;
			
			// Focus is taken only once after each enable, on the first OnGUI that finds the field
			// unfocused.
			if(!isFocused && firstEnter)
			{
				firstEnter = false;
				GUI.FocusControl("PlayerName");
			}
		}
		else GUI.FocusControl(string.Empty);
		
		
		if(returnPressed && okButton!= null)
		{
			okButton.onClick();
		}
		else if(escapePressed && cancelButton!=null)
		{
			cancelButton.onClick();
		}
	}
	
	#region Gamepad
	/// <summary>
	/// Steps the code by step, wrapping over 0..200, until it reaches A-Z, a-z or space.
	/// </summary>
	char GetNextLetter(int step)
	{
		do
		{
			character+=step;
			// Wraps around 0..200 both ways. Stepping +1 from 'z' runs past 200 to 0 and stops at
			// space. Stepping -1 from space wraps to 200 and comes down to 'z'.
			if(character>200)character = 0;
			if(character<0)character= 200;
		}
		while( (character<65 | character>90) & (character<97 | character>122) & (character!=32));
		
		return (char)(character);
	}
	
	void IsLastButton(int button)
	{
		// A new input resets waitT to 0.7. Idle frames call this with -1, so the next press counts
		// as new.
		if(button!=lastButton)
		{
			waitT = 0.7f;
			lastButton = button;
		}
		else
		{
			if(waitT<0.95f)
				waitT+=0.05f;
		}
	}
	
	public string GetName()
	{
		// Puts the hidden letter back where the blink cursor "_" stands; other underscores stay.
		return blinkChar == 0 ? textValue : textValue.Remove(cursor_pos-1,1).Insert(cursor_pos-1, blinkChar.ToString());
	}
	
	void NameInputPad()
	{
		bool isChanged = false;
		if(Input.GetAxis("PadVertical")>0.7f)
		{
			if(wait)
				return;
			
			IsLastButton(0);
			
			isChanged = true;
			
			// If the cursor is showing "_", that underscore is what gets removed. The next letter
			// comes from character, and blinkChar is cleared afterwards.
			if(cursor_pos>0)
				textValue = textValue.Remove(cursor_pos-1,1);
			
			textValue  = textValue.Insert(cursor_pos-1, GetNextLetter(+1).ToString());
			// waitsome sets wait for 1 - waitT seconds. During that time every branch returns
			// early, which also skips the blink step at the end.
			StartCoroutine("waitsome"); 
			blinkChar = (char)0;
			blink = 0;
		}
		
		if(Input.GetAxis("PadVertical")< -0.7f)
		{
			if(wait)
				return;
			
			IsLastButton(1);
			
			isChanged = true;
			
			if(cursor_pos>0)
				textValue = textValue.Remove(cursor_pos-1,1);
			
			textValue  = textValue.Insert(cursor_pos-1, GetNextLetter(-1).ToString());
			StartCoroutine("waitsome"); 
			blinkChar = (char)0;
			blink = 0;
		}
		
		if(Input.GetButton("PadSwimDown"))
		{
			if(wait)
				return;
			
			IsLastButton(2);
			
			isChanged = true;
			
			// Deletes the letter before the cursor and steps back; the first character is never
			// deleted.
			if(cursor_pos>1)
			{
				textValue = textValue.Remove(cursor_pos-1,1);
				cursor_pos--;
				character = (int)(textValue[cursor_pos-1]);
			}
			StartCoroutine("waitsome"); 
			blinkChar = (char)0;
			blink = 0;
		}
		
		if(Input.GetButton("PadSwimUp"))
		{
			if(wait)
				return;
			
			IsLastButton(3);
			
			isChanged = true;
			
			// GetName first restores any hidden letter, then a space is inserted after it. The
			// cursor moves onto the space only while the text is shorter than maxLength.
			textValue= GetName();
			textValue= textValue.Insert(cursor_pos, " ");
			if(textValue.Length<maxLength)cursor_pos++;	
			StartCoroutine("waitsome"); 
			blinkChar = (char)0;
			// blink 1 forces the blink step this frame, so the newly current letter is hidden
			// straight away.
			blink = 1;
		}
		
		if(Input.GetAxis("PadHorizontal")>0.1f)
		{
			if(wait)
				return;
			
			IsLastButton(4);
			
			isChanged = true;
			
			// Moves right only within the text, restoring the hidden letter first so it is not
			// left behind as "_".
			if(cursor_pos<textValue.Length)
			{
				textValue= GetName();
				cursor_pos ++;
				character = (int)(textValue[cursor_pos-1]);
				StartCoroutine("waitsome"); 
				blinkChar = (char)0;
				blink = 1;
			}
		}
		
		if(Input.GetAxis("PadHorizontal")< -0.1f)
		{
			if(wait)
				return;
			
			IsLastButton(5);
			
			isChanged = true;
			
			if(cursor_pos>1)
			{
				textValue= GetName();
				cursor_pos--;
				character = (int)(textValue[cursor_pos-1]);
				StartCoroutine("waitsome"); 
				blinkChar = (char)0;
				blink = 1;
			}
		}
		
		// Idle frames reset the repeat state, so the next press waits the long delay.
		if(!isChanged){IsLastButton(-1);}
		
		// blink rises by 2 per second, so the cursor toggles about every half second. For "Bob"
		// with the cursor at 3, the text shows "Bo_" while blinkChar holds 'b'.
		if(blink>=1)
		{
			blink =0;
			if(blinkChar==0)
			{
				blinkChar = textValue[cursor_pos-1];
				textValue = textValue.Remove(cursor_pos-1,1);
				textValue  = textValue.Insert(cursor_pos-1, "_");
			}
			else
			{
				textValue = textValue.Remove(cursor_pos-1,1);
				textValue  = textValue.Insert(cursor_pos-1, blinkChar.ToString());
				blinkChar =(char)0;
			}
			
		}
		else
			blink+=Time.deltaTime*2;
	}
	
	IEnumerator waitsome()
	{
		wait = true;
		// The delay is read once, when the coroutine starts.
		yield return new WaitForSeconds(1f-waitT);
		wait = false;
	}
	
	public bool GetIsFocusedPad
	{
		get{return state;}
	}
	
	public void ButtonClickPad()
	{
		// Leaving edit mode writes back the real text. Entering it sets blink to 1, so the cursor
		// shows on the first pad frame.
		state = !state;
		if(!state)
			textValue = GetName();
		else
		{
			blink  = 1;
			blinkChar = '\0';
		}
	}
	
	public void  LostFocusPad ()
	{
	}
	
	public void  OnFocusPad ()
	{
		GamePadButtonsList.instance.selectionMult = 1.25f; 
	}
	
	public void  AnalogPad (System.Object p )
	{
		// Analog input goes to the pad button list only while the field is not being edited.
		if(!state)
			GamePadButtonsList.instance.AnalogMoved((Vector2)p); 
	}
	
	
	#endregion
}
