using UnityEngine;

// On a dead creature's effect: scatters numberToSpawn small elements of its colour where it died.
public class SpawnRemains : MonoBehaviour {
	public int numberToSpawn;
	public SpecieColor specieColor;

	void Start() {
		if (SpawnManager.instance)
			SpawnManager.instance.GetSpecies(specieColor, numberToSpawn, transform.position);
	}
}
