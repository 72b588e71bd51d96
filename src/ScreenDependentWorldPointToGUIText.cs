/*
 * In Awake, moves the GUIText pixel offset to a world transform's main-camera screen position,
 * shifted horizontally by Saver.guiTransform.x.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
[ExecuteInEditMode()]
public class ScreenDependentWorldPointToGUIText : MonoBehaviour {

	public Transform positionToCast;

	void Awake () {
		var offset = GetComponent<GUIText>().pixelOffset;
		var screenPos = (Vector2)Camera.main.WorldToScreenPoint(positionToCast.position);
		
		offset.x = screenPos.x + Saver.guiTransform.x;
		offset.y = screenPos.y;
		GetComponent<GUIText>().pixelOffset = offset;
	}
	
}
