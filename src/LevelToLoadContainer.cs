/*
 * Keeps one level-name holder across scene loads. A later copy destroys its own object at Start,
 * and the first one marks itself persistent.
 */
using UnityEngine;

public class LevelToLoadContainer : MonoBehaviour
{
	public string level;
	
	public static LevelToLoadContainer instance;
	
	// Use this for initialization
	void Start () {
		if (instance != null && instance != this)
		{
			Destroyer();
			return;
		}
		instance = FindObjectOfType(typeof(LevelToLoadContainer)) as LevelToLoadContainer;
		DontDestroyOnLoad(this);
	}
	
	private void Destroyer(){
		DestroyImmediate(gameObject);
	}
}
