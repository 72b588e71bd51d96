/*
 * Scales the GUITexture pixel inset once at start by the screen height over 768, truncating each
 * field to whole pixels.
 */
using UnityEngine;

[RequireComponent (typeof(GUITexture))]
public class HUDObjectPositionLeft : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Rect inset = (GetComponent(typeof(GUITexture)) as GUITexture).pixelInset;
		// Example: on a screen 1536 pixels tall coeff is 2, so x=10 and width=64 become 20 and
		// 128. Width also scales by height, which keeps the aspect ratio.
		float coeff =  Screen.height/768.0f;
		inset.y = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.y*coeff);
		inset.height = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.height*coeff);
		inset.x = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.x*coeff);
		inset.width = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.width*coeff);
			
		(GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = inset;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
