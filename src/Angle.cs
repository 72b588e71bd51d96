/*
 * Returns v's angle from the +x axis in radians, from 0 up to 2π.
 */
using UnityEngine;

public class Angle {

	public static float getAngle(Vector2 v){
		if (v.y >= 0) {
			return Mathf.Deg2Rad * Vector3.Angle(Vector3.right, v);
		} else {
			return 2 * Mathf.PI - Mathf.Deg2Rad * Vector3.Angle(Vector3.right, v);
		}
	}
}
