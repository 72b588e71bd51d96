using UnityEngine;

[RequireComponent(typeof(GUIText))]
[ExecuteInEditMode()]
public class ScreenDependentWorldPointToGUIText : MonoBehaviour {

	public Transform positionToCast;

	void Awake () {
		var rect = GetComponent<GUIText>().pixelOffset;
		var posWorld = (Vector2)Camera.main.WorldToScreenPoint(positionToCast.position);
		
		rect.x = posWorld.x + Saver.guiTransform.x;
		rect.y = posWorld.y;
		GetComponent<GUIText>().pixelOffset = rect;
	}
	
}
