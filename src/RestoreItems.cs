using UnityEngine;

public class RestoreItems : StoreButton {
	/// <summary>
	/// Store action left empty; clicking does nothing.
	/// </summary>
	public override void onClick(){
	}	
}
