/*
 * Holds a playerName string and, on Start, stores the first GetNameFromGC found in the static
 * instace.
 */
using UnityEngine;

public class GetNameFromGC : MonoBehaviour {

	public static GetNameFromGC instace;
	public string playerName = string.Empty;
	// Use this for initialization
	void Start () {
		instace = FindObjectOfType(typeof(GetNameFromGC)) as GetNameFromGC;
	}
	
	 void Update () {
	}
}
