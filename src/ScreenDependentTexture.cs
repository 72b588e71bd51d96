/*
 * Resizes the GUITexture pixel inset and anchors it at one of nine positions, on the area
 * DontDestroyCamera reports or on the whole screen when that singleton is absent. Sizes are scaled
 * from the inset captured in Awake. Flags adjust special elements: a background scaled by screen
 * size, a button pinned near the top, and a button that keeps its position. It runs in Awake and,
 * when realtime is set, on every FixedUpdate.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
[ExecuteInEditMode()]
public class ScreenDependentTexture : MonoBehaviour {

	public Vector2 textureSizeMultiplier = Vector2.one;
	public TextureAligment _textureAligment;
	public Vector2 pixelOffset;
	public bool realtime;
	public bool isHelpBG;
	public bool isHelpButton;
	public bool isItunesButton;

	private GUITexture texture;
	private bool rectExecuted;
	private Rect basicRect;
	void Awake () {
		texture = gameObject.GetComponent<GUITexture>();
		// Original inset, so size multipliers always apply to it and never compound.
		basicRect = texture.pixelInset;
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
		
		if (textureSizeMultiplier.x != 1f || textureSizeMultiplier.y != 1f || realtime)
		{
			Rect rect = new Rect();
			rect.x = texture.pixelInset.x;
			rect.y = texture.pixelInset.y;
			rect.width = basicRect.width * textureSizeMultiplier.x;
			rect.height = basicRect.height * textureSizeMultiplier.y;
			// The size is further scaled by screen size; for example, a 1000 × 800 screen
			// multiplies the width by 1.0 and the height by 1.2.
			if(isHelpBG) {
				rect.width = rect.width * (Screen.width * 0.001f);
				rect.height = rect.height * (Screen.height * 0.0015f);
			}
			texture.pixelInset = rect;
		}
		if(DontDestroyCamera.Instance != null) {
			DontDestroyCamera.Instance.Check();
		}
		// Without the camera singleton the whole screen is the area.
		float screenWidth = DontDestroyCamera.Instance != null ? DontDestroyCamera.Instance.screenWidth : Screen.width;
		float screenHeight = DontDestroyCamera.Instance != null ? DontDestroyCamera.Instance.screenHeight : Screen.height;
		// Horizontal positions start at the left edge of the screen.
		float screenX = 0;
		
		Rect newRect = new Rect();
		newRect.width = texture.pixelInset.width;
		newRect.height = texture.pixelInset.height;
		// With isItunesButton, alignment is skipped and only the size is applied further down.
		if(!isItunesButton) {
			switch (_textureAligment) {
				case TextureAligment.upperLeft:
					newRect.x = screenX;
					newRect.y = screenHeight - texture.pixelInset.height;
					break;
				case TextureAligment.upperRight:
					newRect.x = screenX + screenWidth - texture.pixelInset.width;
					newRect.y = screenHeight - texture.pixelInset.height;
					break;
				
				case TextureAligment.upperCenter:
					newRect.x = screenX + screenWidth * 0.5f - texture.pixelInset.width * 0.5f;
					newRect.y = screenHeight - texture.pixelInset.height;
					break;
				
				case TextureAligment.middleLeft:
					newRect.x = screenX;
					newRect.y = screenHeight * 0.5f - texture.pixelInset.height * 0.5f;
					break;
				case TextureAligment.middleRight:
					newRect.x = screenX + screenWidth - texture.pixelInset.width;
					newRect.y = screenHeight * 0.5f - texture.pixelInset.height * 0.5f;
					break;
				
				case TextureAligment.middleCenter:
					newRect.x = screenX + screenWidth * 0.5f - texture.pixelInset.width * 0.5f;
					newRect.y = screenHeight * 0.5f - texture.pixelInset.height * 0.5f;
					break;
				
				case TextureAligment.lowerLeft:
					newRect.y = 0f;
					newRect.x = screenX;
					break;
				case TextureAligment.lowerRight:
					newRect.y = 0f;
					newRect.x = screenX + screenWidth - texture.pixelInset.width;
					break;
				
				case TextureAligment.lowerCenter:
					newRect.y = 0f;
					// Centres on the full screen width, not on screenWidth.
					newRect.x = (Screen.width * 0.5f) - (texture.pixelInset.width * 0.5f);
					break;
			}
		}
		
		if (pixelOffset.x != 0f || pixelOffset.y != 0f || realtime)
		{
			newRect.x += pixelOffset.x;
			newRect.y += pixelOffset.y;
			// Only reached when an offset is set or realtime is on. Then y becomes 90% of the
			// screen height, for example 720 on an 800-pixel-high screen, replacing the aligned
			// and offset value.
			if(isHelpButton) {
				newRect.y = Screen.height - (Screen.height * 0.1f);
			}
		}
		if(!isItunesButton) {
			texture.pixelInset = newRect;
		}
		else {
			// Keeps the current position and takes only the new size.
			Rect rect = texture.pixelInset;
			rect.width = newRect.width;
			rect.height = newRect.height;
			texture.pixelInset = rect;
		}
		
		rectExecuted = true;
	}
}
