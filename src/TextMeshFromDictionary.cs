/*
 * At start, replaces the TextMesh's text with the dictionary entry that uses that text as its key.
 */
using UnityEngine;

[RequireComponent(typeof (TextMesh))]
public class TextMeshFromDictionary : MonoBehaviour
{
	void Start()
	{
		GetComponent<TextMesh>().text = Dict.GetFromDictionary(GetComponent<TextMesh>().text);
	}
}
