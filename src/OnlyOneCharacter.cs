/*
 * The first instance becomes the static instance and survives scene loads; any other instance
 * disables its own GameObject when level 2 or 3 loads.
 */
using UnityEngine;

public class OnlyOneCharacter : MonoBehaviour {

	public static OnlyOneCharacter instance = null;
	// Use this for initialization
	void Awake () {
		if(instance == null)
			instance = this;
	    DontDestroyOnLoad(instance);
	}
	
	void OnLevelWasLoaded(int levelID)
	{
		if(instance != null)
			if(levelID == 2 || levelID == 3)
				if(instance != this)
					gameObject.SetActive(false);
	}
}
