/*
 * Shows a one-off in-game hint. Each non-blank line of the GUIText is translated through Dict and
 * rejoined. A coroutine then fades the text and its background in, holds them, fades them out and
 * deactivates both. In competitive mode both objects are destroyed instead.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (GUIText))] 
public class InGameHint : MonoBehaviour {
	
	public GUITexture inGameHintBG;
	
	private GUIText text;
	
	private const float SPEED = 3f;
	
	public Font smallFont;
	public Material smallFontMaterial;
	
	// Use this for initialization
	void Start () {

		// Screens 512 pixels wide or narrower switch to the small font and its material.
		if (Screen.width <= 512)  {
			GetComponent<GUIText>().font = smallFont;
			GetComponent<GUIText>().material = smallFontMaterial;
		}
		
		string text = GetComponent<GUIText>().text;
		GetComponent<GUIText>().text = string.Empty;
		bool isFirstLine = true;
		// Blank lines are dropped and newlines go only between kept lines, so "A\n\nB" yields two
		// translated lines.
		foreach(string line in text.Split(new char[]{'\n'}))
		{
			if (line.Length == 0)
				continue;
			
			if (!isFirstLine)
				GetComponent<GUIText>().text += "\n";
			GetComponent<GUIText>().text += Dict.GetFromDictionary(line.Trim());
			isFirstLine = false;
		}
		
		this.text = GetComponent<GUIText>();
		
		if (!CompetitiveAction.competitiveMode) 
			StartCoroutine(ShowHint());
		else
		{
			Destroy(inGameHintBG.gameObject);
			Destroy(gameObject);
		}
	}
	
	private IEnumerator ShowHint()
    {
		Color hintClr = inGameHintBG.color;
		Color textClr = text.material.color;
		hintClr.a = 0f;
		textClr.a = 0f;
		inGameHintBG.color = hintClr;
		text.material.color = textClr;
		
		yield return new WaitForSeconds(1.0f);
	
		float alpha = 0f;
		
		float elapsed = 0f;
		bool fading = true;
		
		do
		{
			yield return null;

			// With SPEED 3 each fade lasts about a third of a second. Clamping elapsed to 1 makes
			// the last frame land exactly on the end alpha.
			elapsed += Time.deltaTime*SPEED;

			if (elapsed > 1)
			{
				elapsed = 1;
				fading = false;
			}
			
			alpha = Mathf.Lerp(0,1,elapsed);
			// The background peaks at half alpha while the text reaches full alpha.
			hintClr.a = alpha*0.5f;
			textClr.a = alpha;
			inGameHintBG.color = hintClr;
			text.material.color = textClr;
			
		} while(fading);
		
		// Fully visible hold before the fade-out.
		yield return new WaitForSeconds(5.0f);
		
		alpha = 0f;
		
		elapsed = 0f;
		fading = true;
		
		do
		{
			yield return null;

			elapsed += Time.deltaTime*SPEED;

			if (elapsed > 1)
			{
				elapsed = 1;
				fading = false;
			}
			
			alpha = Mathf.Lerp(1,0,elapsed);
			hintClr.a = alpha*0.5f;
			textClr.a = alpha;
			inGameHintBG.color = hintClr;
			text.material.color = textClr;
			
		} while(fading);

		inGameHintBG.gameObject.SetActiveRecursively(false);
		gameObject.SetActiveRecursively(false);
	}
}
