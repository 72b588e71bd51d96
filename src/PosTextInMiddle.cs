/*
 * Moves the GUIText pixel offset to the screen center at start, including in the editor. Integer
 * division truncates odd sizes.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof (GUIText))] 
public class PosTextInMiddle : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Vector2 offset = (GetComponent(typeof(GUIText)) as GUIText).pixelOffset;
		offset.x = Screen.width / 2;
		offset.y = Screen.height / 2;
		(GetComponent(typeof(GUIText)) as GUIText).pixelOffset = offset;
	}
}
