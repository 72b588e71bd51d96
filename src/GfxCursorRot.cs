/*
 * Spins the object about its local back axis by Speed per second, and shows its renderer only
 * while pressed or touched.
 */
using UnityEngine;

public class GfxCursorRot : MonoBehaviour {
	
	Transform tr;
	public float Speed = 0;
	Vector3 axis;
	
	void Start()
	{
		axis = Vector3.back;
		tr = transform;
	}
		
	// Update is called once per frame
	void Update () {
		tr.RotateAroundLocal(axis, Time.deltaTime*this.Speed);	

		GetComponent<Renderer>().enabled = (Input.GetMouseButton(0) || Input.touchCount > 0);
	}
}
