/*
 * On Awake, instantiates characterToSpawn, named "Character Group", only when no Character exists
 * in the scene.
 */
using UnityEngine;

public class SpawnCharacter : MonoBehaviour {

	public GameObject characterToSpawn;
	// Use this for initialization
	void Awake () {
	
		Character c = FindObjectOfType(typeof(Character)) as Character;
		if(c == null)
		{
		    GameObject g = Instantiate(characterToSpawn) as GameObject;
			g.name = "Character Group";
		}
	}
}
