/*
 * Registers its object in Awake, hides it in Start, and shows it and its children again in
 * Activate.
 */
using UnityEngine;

public class LevelClearedMenuInstance : MonoBehaviour {
	
	public GUIText txt;
	
	public static GameObject instance;

	void Awake () {
		instance = gameObject;
	}
	
	// Use this for initialization
	void Start () {
		gameObject.SetActiveRecursively(false);
	}
	
	public void setText(string t){
		txt.text=t;
	}
	public void Activate(){
		gameObject.SetActiveRecursively(true);
	}
}
