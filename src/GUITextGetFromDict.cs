/*
 * Swaps the GUIText's text at Start for Dict.GetFromDictionary's result, keyed by that text.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class GUITextGetFromDict : MonoBehaviour {
	
	private void Start() {
		GetComponent<GUIText>().text = Dict.GetFromDictionary(GetComponent<GUIText>().text);
	}
}
