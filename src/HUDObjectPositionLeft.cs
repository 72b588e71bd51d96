using UnityEngine;

/// <summary>
/// Scales the inset by screen height relative to a 768-pixel design height, so width scales by
/// height too and the object stays pinned left. At a height of 1536, an inset of x 10, width 100
/// becomes x 20, width 200.
/// </summary>
[RequireComponent (typeof(GUITexture))]
public class HUDObjectPositionLeft : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Every value is truncated to whole pixels after scaling.
		Rect tmp = (GetComponent(typeof(GUITexture)) as GUITexture).pixelInset;
		float coeff =  Screen.height/768.0f;
		tmp.y = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.y*coeff);
		tmp.height = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.height*coeff);
		tmp.x = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.x*coeff);
		tmp.width = (int)((GetComponent(typeof(GUITexture)) as GUITexture).pixelInset.width*coeff);
			
		(GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = tmp;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
