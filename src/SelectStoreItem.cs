/*
 * On click, toggles the store position at this index; the index must be within the store's list.
 */
using UnityEngine;

public class SelectStoreItem : StoreButton {
	public int index;
	public override void onClick(){
		Store.instance.positions[index].Toggle();
	}	
}
