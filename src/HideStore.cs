/*
 * Closes the store panel on click and records on the shared store that it is hidden.
 */
using UnityEngine;

public class HideStore : StoreButton {
	public GameObject panel;
	public override void onClick(){
		panel.SetActive(false);
		Store.instance.shown = false;
	}
}
