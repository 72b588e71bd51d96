/*
 * Sways the object by setting its rotation each frame from sine and cosine of time since level
 * load, scaled per axis.
 */
using UnityEngine;

public class MenuPlane : MonoBehaviour
{
	public float speed = 0.2f;
	
	public float rotationXpower = 5;
	public float rotationYpower = 5;
	public float rotationZpower = 10;
	void Start()
	{
	}
	void Update()
	{
		Vector3 v = new Vector3( rotationXpower * Mathf.Cos( Time.timeSinceLevelLoad * speed ), rotationYpower * Mathf.Cos( Time.timeSinceLevelLoad * speed ), rotationZpower * Mathf.Sin( Time.timeSinceLevelLoad * speed ) );
		transform.rotation = Quaternion.Euler( v );
	}
}
