/*
 * Waits until every whenDestroyed object is gone, then destroys each destroy object, spawning
 * FXes[i] at its pose, and removes itself or its GameObject.
 */
using UnityEngine;

public class DestroyWhenDestroyed : MonoBehaviour {
	
	public GameObject[] destroy;
	public GameObject[] whenDestroyed;
	public GameObject[] FXes;
	
	public bool autoDestroyObject = false;
	
	void Update () {
		foreach(GameObject o in whenDestroyed){
			if(o != null)
				return;
		}
		int i = 0;
		foreach(GameObject o in destroy){
			if(i < FXes.Length)
			if(FXes[i] != null){
				Instantiate(FXes[i],o.transform.position, o.transform.rotation);
			}
			Destroy(o);
			i++;
		}
		if(autoDestroyObject){
			Destroy(gameObject);
		}else{
			Destroy(this);
		}
	}
}
