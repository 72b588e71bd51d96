/*
 * Plays a sprite-sheet animation, even in edit mode, by setting the main texture's offset and
 * scale on the shared material every frame, so all renderers that use that material animate
 * together.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimateUV : MonoBehaviour
{
	public int uvAnimationTileX = 2;
	public int uvAnimationTileY = 1;
	public float framesPerSecond = 10f;
	
	// Update is called once per frame
	void Update()
	{
		int index = (int)(Time.time * framesPerSecond);
		index %= uvAnimationTileX * uvAnimationTileY;
		
		Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		int uIndex = index % uvAnimationTileX;
		int vIndex = index / uvAnimationTileX;
		
		// Rows count down from the top. With 2x1 tiles, index 1 gives uIndex 1 and vIndex 0, so
		// the offset is (0.5, 0).
		Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
		GetComponent<Renderer>().sharedMaterial.SetTextureScale("_MainTex", size);
	}
}
