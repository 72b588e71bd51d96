/*
 * At start, hides itself unless the platform chooser enables the iTunes shop.
 */
using UnityEngine;

public class iTunesButton : MonoBehaviour {
	void Start(){
		if(PlatformChooser.instance.iTunesShop == false){
			gameObject.SetActiveRecursively(false);
		}
	}
}
