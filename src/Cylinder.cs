/*
 * Keeps the cylinder at the character's x on a circle of the given radius, with its y rotation in
 * degrees equal to x divided by radius taken as radians. While the character goes shallower, x is
 * blended from the last recorded position; while it goes deep, the cylinder holds still. Once
 * prepareToDie is set, it turns toward the nearer of 90° or 270° at finalRotationSpeed degrees per
 * second, pinning the character's z to bloodBellyCenter, and then removes this component.
 */
using UnityEngine;

public class Cylinder : MonoBehaviour {
	[HideInInspector]
	public bool prepareToDie = false;
	[HideInInspector]
	public float lastCharacterXPos;
	private Transform characterTransform;
	
	public float radius = 20;
	public Transform bloodBellyCenter;
	
	private float finalRotationSpeed = 10;
	
	// Use this for initialization
	void Start () {
		// Character.instance must exist before this Start runs.
		characterTransform = Character.instance.transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (prepareToDie)
		{
			// eulerAngles.y lies in 0–360, and each quarter turns toward 90 or 270. Once the angle
			// crosses that target it snaps exactly onto it, and Destroy(this) removes only this
			// component.
			float curRot = transform.rotation.eulerAngles.y;
			if (curRot >= 0 && curRot <= 90)
			{
				//force rotate to positive (clockwise)
				transform.Rotate(0, Time.deltaTime * finalRotationSpeed, 0);
				curRot = transform.rotation.eulerAngles.y;
				if (curRot >= 90)
				{
					transform.Rotate(0, 90-curRot, 0);
					Destroy(this);
					return;
				}
			}
			else if (curRot >= 90 && curRot <= 180)
			{
				//force rotate to negative
				transform.Rotate(0, -Time.deltaTime * finalRotationSpeed, 0);
				curRot = transform.rotation.eulerAngles.y;
				if (curRot <= 90)
				{
					transform.Rotate(0, 90-curRot, 0);
					Destroy(this);
					return;
				}
			}
			else if (curRot >= 180 && curRot <= 270)
			{
				//force rotate to positive (clockwise)
				transform.Rotate(0, Time.deltaTime * finalRotationSpeed, 0);
				curRot = transform.rotation.eulerAngles.y;
				if (curRot >= 270)
				{
					transform.Rotate(0, 270-curRot, 0);
					Destroy(this);
					return;
				}
			}
			else if (curRot >= 270 && curRot <= 360)
			{
				//force rotate to negative
				transform.Rotate(0, -Time.deltaTime * finalRotationSpeed, 0);
				curRot = transform.rotation.eulerAngles.y;
				if (curRot <= 270)
				{
					transform.Rotate(0, 270-curRot, 0);
					Destroy(this);
					return;
				}
			}
			
			Vector3 cur = characterTransform.position;
			cur.z = bloodBellyCenter.position.z;
			characterTransform.position = cur;
		}
		else
		{
			if (Character.instance.getGoDeep > 0)
			{
			}
			else if (Character.instance.getGoShallow > 0)
		    {
                float time = Character.instance.getGoShallow;
                float maxTime = Character.instance.getGoDeepDeepness;
                // Blends between the last recorded x and the current x by the ratio; for example,
                // last 0, current 10 and ratio 0.5 give 5.
                float posX = time / maxTime * (characterTransform.position.x - lastCharacterXPos) + lastCharacterXPos;
                Vector3 cur = transform.position;
                cur.x = posX;
                cur.z = radius;
                transform.position = cur;
                transform.rotation = Quaternion.Euler(0, posX / radius * Mathf.Rad2Deg, 0);
            }
			else
			{
				Vector3 cur = transform.position;
				cur.x = characterTransform.position.x;
				cur.z = radius;
				transform.position = cur;
				// For example, x 31.4 with radius 20 is 1.57 rad, about 90°.
				transform.rotation = Quaternion.Euler(0, characterTransform.position.x / radius * Mathf.Rad2Deg, 0);
				lastCharacterXPos = characterTransform.position.x;
			}
		}
	}
}
