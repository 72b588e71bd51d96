using UnityEngine;

public class RestoreItems : StoreButton {
	// Unlocks the rows the platform's store says were bought before.
	public override void onClick(){
		foreach (StorePosition p in Store.instance.positions)
			if (Billing.Owns(p.id)) p.Unlock();
	}	
}
