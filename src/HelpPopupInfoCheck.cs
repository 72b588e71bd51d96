/*
 * Shows or hides this object and its children at start, following the saved help-popup setting.
 */
using UnityEngine;

public class HelpPopupInfoCheck : MonoBehaviour {
	
	void Start () {
		gameObject.SetActiveRecursively(Saver.Instance.GetHelpPopup());
	}
}
