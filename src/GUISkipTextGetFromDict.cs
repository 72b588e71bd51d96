/*
 * At Start, sets the GUIText to Dict.GetFromDictionary of its current text, which acts as the key.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class GUISkipTextGetFromDict : MonoBehaviour {
	public string skipText ;
	
	private void Start() {
		GetComponent<GUIText>().text = Dict.GetFromDictionary(GetComponent<GUIText>().text);
	}
}
