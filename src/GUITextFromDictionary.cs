/*
 * At Start, replaces the GUIText's authored text, used as a key, with Dict's lookup result.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class GUITextFromDictionary : MonoBehaviour {
	
	private void Start() {
		GetComponent<GUIText>().text = Dict.GetFromDictionary(GetComponent<GUIText>().text);
	}
}
