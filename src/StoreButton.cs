using UnityEngine;

/// <summary>
/// Base for store buttons; every shown subclass leaves onClick empty.
/// </summary>
public class StoreButton : MonoBehaviour {
	public virtual void onClick(){
	}
}
