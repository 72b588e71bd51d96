/*
 * A help-screen button. A mouse release whose ray hits this collider, or a gamepad click, runs
 * buttonStringKey: "next" and "back" turn the page through helpScript, and "exit" loads
 * HelpButton.returnScene.
 */
using UnityEngine;

public class gameHelp_button : MonoBehaviour {
	
	public gameHelp helpScript;
	
	public string buttonStringKey = string.Empty;

	private bool wait =false;

	void Update () {
		if(Input.GetMouseButtonUp(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
	        RaycastHit hit;
	        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				// Only the nearest hit counts, so any collider in front of this button takes the
				// click.
				if(hit.collider == GetComponent<Collider>())
				{
					if(buttonStringKey == "next")
					{
						helpScript.updatePages(helpScript.currPage+1);
					}
					if(buttonStringKey == "back")
					{
						helpScript.updatePages(helpScript.currPage-1);
					}
					if(buttonStringKey == "exit")
					{
						Application.LoadLevel(HelpButton.returnScene);
					}
				}
			}
		}

		// Checked by every button instance on every frame, so the pad's cancel button leaves help
		// from any page.
		if(GamePadButtonsList.CancelButtonPressed())
		{
			Application.LoadLevel(HelpButton.returnScene);
		}
	}

	public void ButtonClickPad()
	{

		
		if(buttonStringKey == "next")
		{
			helpScript.updatePages(helpScript.currPage+1);
		}
		if(buttonStringKey == "back")
		{
			helpScript.updatePages(helpScript.currPage-1);
		}
		if(buttonStringKey == "exit")
		{
			Application.LoadLevel(HelpButton.returnScene);
		}
	}


	public void LostFocusPad()
	{
	}

	public void OnFocusPad()
	{
		// Enlarges the selection highlight while this button has pad focus.
		GamePadButtonsList.instance.selectionMult = 1.3f;
	}

	public void AnalogPad(object p)
	{
		// The object passed in is unboxed as a Vector2 analog reading.
		GamePadButtonsList.instance.AnalogMoved((Vector2)p);
	}
}
