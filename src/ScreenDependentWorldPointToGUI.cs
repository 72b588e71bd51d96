/*
 * After a 0.1 second delay, centres the GUITexture on a world transform's screen projection
 * through Camera.main, shifted horizontally by Saver.guiTransform.x.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GUITexture))]
[ExecuteInEditMode()]
public class ScreenDependentWorldPointToGUI : MonoBehaviour 
{
	public Transform positionToCast;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(.1f);

		var rect = GetComponent<GUITexture>().pixelInset;
		var posWorld = Camera.main.WorldToScreenPoint(positionToCast.position);
		
		rect.x = posWorld.x + Saver.guiTransform.x - rect.width / 2;
		rect.y = posWorld.y - rect.height / 2;
		GetComponent<GUITexture>().pixelInset = rect;
	}
}
