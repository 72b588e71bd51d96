/*
 * Once after each scene load, scales this object uniformly in proportion to the character's return
 * radius.
 */
using UnityEngine;

public class Circle : MonoBehaviour {

	private bool firstUpdate = false;

	void OnLevelWasLoaded() {
		firstUpdate = false;

	}
	// Update is called once per frame
	void Update () {
		if (!firstUpdate) {
			transform.localScale = Vector3.one * Character.instance.goBackToCenterDistance * 0.018769672f;
		}
		firstUpdate = true;
	}
}
