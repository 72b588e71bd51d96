using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// A pool of a fixed number of copies of a prefab under a parent; a copy is free while it is inactive.
public class ObjectFixedSizeRecycler {
	private List<GameObject> objects = new List<GameObject>();

	public ObjectFixedSizeRecycler(GameObject prefab, Transform parent, int size) {
		for (int i = 0; i < size; i++) {
			GameObject go = (GameObject)Object.Instantiate(prefab);
			go.transform.parent = parent;
			go.SetActiveRecursively(false);
			objects.Add(go);
		}
	}

	// Destroyed copies (eaten ones whose Specie destroys itself) are neither free nor handed out.
	public int FreeCount {
		get { return objects.Count(go => go && !go.active); }
	}

	// The first free copy, switched on; null when every copy is in use.
	public GameObject NextFree {
		get {
			GameObject go = objects.FirstOrDefault(o => o && !o.active);
			if (go)
				go.SetActiveRecursively(true);
			return go;
		}
	}

	public IEnumerator FreeObject(GameObject go, float delay) {
		yield return new WaitForSeconds(delay);
		if (go)
			go.SetActiveRecursively(false);
	}
}
