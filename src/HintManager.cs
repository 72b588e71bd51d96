using UnityEngine;

[RequireComponent (typeof(GUIText))]
public class HintManager : MonoBehaviour {

	public string[] hints;
	
	public Font smallFont;
	public Material smallFontMaterial;
	
	void Start()
	{
		// Screens 512 pixels wide or less get the small font and shorter lines.
		if (Screen.width <= 512)  {
			GetComponent<GUIText>().font = smallFont;
			GetComponent<GUIText>().material = smallFontMaterial;
			if (hints.Length>0) {
				GetComponent<GUIText>().text = SplitLongLine(Dict.GetFromDictionary(hints[Random.Range(0, hints.Length)]),50);					
			}	
		} else {
			if (hints.Length>0) {
				GetComponent<GUIText>().text = SplitLongLine(Dict.GetFromDictionary(hints[Random.Range(0, hints.Length)]),80);
			}
		}		
	}
	
	/// <summary>
	/// Breaks lines at the last space within lineLength characters; a leading run of that length
	/// with no space is broken at lineLength.
	/// </summary>
	string SplitLongLine(string input,int lineLength){
		if (input.Length>lineLength){
			int splitIndex = input.Substring(0,lineLength).LastIndexOf(' ');
			if (splitIndex <= 0) splitIndex = lineLength;
			string outputstring = input.Substring(0,splitIndex).Trim();
			string rest = input.Substring(splitIndex,input.Length-splitIndex);					
			rest = SplitLongLine(rest,lineLength);
			
			return outputstring+"\n"+rest;
		}		
		return input.Trim();
	}
}
