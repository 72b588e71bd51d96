/*
 * Deactivates its object tree whenever it is enabled on the iPhone platform.
 */
using UnityEngine;

public class OffIfIPhone : MonoBehaviour {
	
	void OnEnable()  {
		if (PlatformChooser.instance.platform == Platform.IPhone)
			gameObject.SetActiveRecursively(false);
	}
}
