using UnityEngine;

public class BgFXzPos : MonoBehaviour
{
	public GameObject parent;
	public float offset;
	
	// Update is called once per frame
	void Update()
	{
		Vector3 position = transform.position;
		// Follows the parent's z minus offset, leaving x and y unchanged.
		position.z =parent.transform.position.z - offset;
		transform.position = position;
	}
}
