/*
 * Publishes its game object statically on Awake and hides it at Start; other code can then set its
 * result text.
 */
using UnityEngine;

public class CompetitiveResultMenuInstance : MonoBehaviour {
	
	public static GameObject instance;
	public GUIText txt; 
	void Awake ()
	{
		instance = this.gameObject;
	}
	
	void Start ()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void setText(string t)
	{
		txt.text = t;		
	}
}
