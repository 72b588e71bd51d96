/*
 * Holds the textures and colors that HexagonButton reads from its parent to show a hex as
 * tutorial, playable, passed or locked.
 */
using UnityEngine;

public class ColorPickerForGlow : MonoBehaviour {
	
	public Texture normalLevelTexture;
	public Texture unavilableLevelTexture;
	public Texture passsedLevelTexture;
	
	public Color glowColor = Color.white;
	/// <summary>
	/// HexagonButton copies this color and then sets its alpha from the fade value.
	/// </summary>
	public Color fontColor = new Color(255/255f,255/255f,175/255f,0f);
	
	
	public Color tutorialColor = Color.blue;
	
	
	public Color normalLevelColor = Color.green;
	public Color unavailableLevelColor = Color.red;
	public Color passedLevelColor = Color.gray;
	
}
