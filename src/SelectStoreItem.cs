using UnityEngine;

public class SelectStoreItem : StoreButton {
	public int index;
	/// <summary>
	/// Store action left empty; index is not used yet.
	/// </summary>
	public override void onClick(){
	}	
}
