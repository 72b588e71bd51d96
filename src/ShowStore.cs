using UnityEngine;

public class ShowStore : StoreButton {
	/// <summary>
	/// Store action left empty; clicking does nothing.
	/// </summary>
	public override void onClick(){
	}
}
