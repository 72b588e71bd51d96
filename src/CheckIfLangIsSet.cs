/*
 * At start, hides this object and its children once a language has been saved.
 */
using UnityEngine;

public class CheckIfLangIsSet : MonoBehaviour {	
	
	void Start () {
		gameObject.SetActiveRecursively(!Saver.IsLangSet());
	}
}
