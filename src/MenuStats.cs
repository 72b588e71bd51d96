/*
 * Writes fixed color and level text into the GUIText at start, including in the editor.
 */
using UnityEngine;
[ExecuteInEditMode]
public class MenuStats : MonoBehaviour {
	
	void Start () {
		GetComponent<GUIText>().text = "Color: Green\nLevel: 60";
	}
}
