/*
 * Sets the GUIText pixel offset to one of nine anchor points, plus a fixed offset. The anchor is
 * placed horizontally across the width DontDestroyCamera reports and vertically across the full
 * screen height. It runs in Awake and, when realtime is set, on each FixedUpdate.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUIText))]
[ExecuteInEditMode()]
public class ScreenDependentText : MonoBehaviour {
	
	public TextureAligment _textureAligment;
	public Vector2 pixelOffset;
	public bool realtime;
	private GUIText text;
	/// <summary>
	/// Set at the end of ExecuteRectMod; FixedUpdate reruns only after one complete run.
	/// </summary>
	private bool rectExecuted;
	private Vector2 basicOffset;	
	
	void Awake () {
		ExecuteRectMod();
	}
	
	void FixedUpdate()
	{
		if (realtime && rectExecuted)
		{
			ExecuteRectMod();
		}
	}
	
	private void ExecuteRectMod()
	{
		rectExecuted = false;

		float screenWidth = DontDestroyCamera.Instance.screenWidth;
		float screenHeight = DontDestroyCamera.Instance.screenHeight;
		float screenX = 0;

		// The anchor is a point, not a rect. For example, middleRight with screenWidth 1280 on a
		// 720-pixel-high screen gives (1280, 360).
		Vector2 newRect = Vector2.zero;
		switch (_textureAligment)
		{
			case TextureAligment.upperLeft:
				newRect.x = 0;
				newRect.y = Screen.height;
				break;
			case TextureAligment.upperRight:
				newRect.x = screenWidth;
				newRect.y = Screen.height;
				break;

			case TextureAligment.upperCenter:
				newRect.x = screenWidth * 0.5f;
				newRect.y = Screen.height;
				break;

			case TextureAligment.middleLeft:
				newRect.x = 0;
				newRect.y = Screen.height * 0.5f;
				break;
			case TextureAligment.middleRight:
				newRect.x = screenWidth;
				newRect.y = Screen.height * 0.5f;
				break;
			
			case TextureAligment.middleCenter:
				newRect.x = screenWidth * 0.5f;
				newRect.y = Screen.height * 0.5f;
				break;
			
			case TextureAligment.lowerLeft:
				newRect.y = 0f;
				newRect.x = 0;
				break;
			case TextureAligment.lowerRight:
				newRect.y = 0f;
				newRect.x = screenWidth;
				break;

			case TextureAligment.lowerCenter:
				newRect.y = 0f;
				newRect.x = screenWidth * 0.5f;
				break;
		}

		if (pixelOffset.x != 0f || pixelOffset.y != 0f)
		{
			newRect.x += pixelOffset.x;
			newRect.y += pixelOffset.y;
		}
		GetComponent<GUIText>().pixelOffset = newRect;

		rectExecuted = true;
	}
}
