using UnityEngine;

/// <summary>
/// Store action left empty; clicking does nothing.
/// </summary>
public class HideStore : StoreButton {
	public override void onClick(){
	}
}
