using UnityEngine;

/// <summary>
/// Base for store buttons; GUIScriptSlots calls onClick when its collider is tapped.
/// </summary>
public class StoreButton : MonoBehaviour {
	public virtual void onClick(){
	}
}
