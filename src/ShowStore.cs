/*
 * Opens the store panel on click and records on the shared store that it is shown.
 */
using UnityEngine;

public class ShowStore : StoreButton {
	public GameObject panel;
	public override void onClick(){
		panel.SetActive(true);
		Store.instance.shown = true;
	}
}
