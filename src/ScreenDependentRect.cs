/*
 * Places the rect of a referenced texture object at one of nine anchors on the area
 * DontDestroyCamera reports, after optionally scaling it from the size captured in Awake. The work
 * runs once in Awake and, when realtime is set, again on every FixedUpdate, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ScreenDependentRect : MonoBehaviour {

	public Vector2 textureSizeMultiplier = Vector2.one;
	public TextureAligment _textureAligment;
	public Vector2 pixelOffset;
	public bool realtime;

	public TextField texture;
	
	/// <summary>
	/// Set only when ExecuteRectMod completes, so the realtime updates stop if a run throws.
	/// </summary>
	private bool rectExecuted;
	/// <summary>
	/// The original size is captured once, so multipliers never compound across runs.
	/// </summary>
	private Rect basicRect;
	
	void Awake () {
		basicRect = texture.rect;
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

		// With realtime set, the size is recomputed even at a multiplier of 1, which resets it to
		// the captured size. For example, 100 × 50 with a multiplier of (2, 1) always gives 200 ×
		// 50.
		if (textureSizeMultiplier.x != 1f || textureSizeMultiplier.y != 1f || realtime)
		{
			Rect rect = new Rect();
			rect.x = texture.rect.x;
			rect.y = texture.rect.y;
			rect.width = basicRect.width * textureSizeMultiplier.x;
			rect.height = basicRect.height * textureSizeMultiplier.y;
			texture.rect = rect;
		}

		float screenWidth = DontDestroyCamera.Instance.screenWidth;
		float screenHeight = DontDestroyCamera.Instance.screenHeight;
		// Left edge of the camera area, added to every x below.
		float screenX = DontDestroyCamera.Instance.screenX;

		Rect newRect = new Rect();
		newRect.width = texture.rect.width;
		newRect.height = texture.rect.height;
		// Y counts up from the bottom, so upper anchors put the top edge at screenHeight. For
		// example, upperCenter with screenX 160, screenWidth 1600 and a width of 200 gives x = 160
		// + 800 - 100 = 860.
		switch (_textureAligment)
		{
			case TextureAligment.upperLeft:
				newRect.x = screenX;
				newRect.y = screenHeight - texture.rect.height;
				break;
			case TextureAligment.upperRight:
				newRect.x = screenX + screenWidth - texture.rect.width;
				newRect.y = screenHeight - texture.rect.height;
				break;

			case TextureAligment.upperCenter:
				newRect.x = screenX + screenWidth * 0.5f - texture.rect.width * 0.5f;
				newRect.y = screenHeight - texture.rect.height;
				break;

			case TextureAligment.middleLeft:
				newRect.x = screenX;
				newRect.y = screenHeight * 0.5f - texture.rect.height * 0.5f;
				break;
			case TextureAligment.middleRight:
				newRect.x = screenX + screenWidth - texture.rect.width;
				newRect.y = screenHeight * 0.5f - texture.rect.height * 0.5f;
				break;
			
			case TextureAligment.middleCenter:
				newRect.x = screenX + screenWidth * 0.5f - texture.rect.width * 0.5f;
				newRect.y = screenHeight * 0.5f - texture.rect.height * 0.5f;
				break;
			
			case TextureAligment.lowerLeft:
				newRect.y = 0f;
				newRect.x = screenX;
				break;
			case TextureAligment.lowerRight:
				newRect.y = 0f;
				newRect.x = screenX + screenWidth - texture.rect.width;
				break;

			case TextureAligment.lowerCenter:
				newRect.y = 0f;
				newRect.x = screenX + screenWidth * 0.5f - texture.rect.width * 0.5f;
				break;
		}

		if (pixelOffset.x != 0f || pixelOffset.y != 0f || realtime)
		{
			newRect.x += pixelOffset.x;
			newRect.y += pixelOffset.y;
		}
		texture.rect = newRect;

		rectExecuted = true;
	}
}
