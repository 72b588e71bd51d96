using UnityEngine;

// 2D swimming physics: a heading angle (radians, counter-clockwise from +x) and a speed along it in the x,y plane.
public class PhysicsObject : MonoBehaviour {
	public float angle;
	public float speed;
	public float maxSpeed = 5f;
	public float acceleration = 5f;
	public float brakes = 5f;
	public float turningSpeed = 3f;
	public bool isElement;
	public Vector3 vortexVel;
	protected Vector2 vel; // the velocity of the last step: heading * speed
	protected bool haxFasterTurn; // doubles turning until the next updatePhysics
	protected float smokePenalty = 1f; // max-speed multiplier while smokePenaltyValue (seconds) lasts
	protected float smokePenaltyValue;

	protected virtual void Start() {
		angle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
	}

	// Speeds up (by acceleration) or slows down (by brakes) toward throttle * maxSpeed, throttle capped at 1.
	protected void accelerate(float throttle) {
		float top = maxSpeed * Mathf.Min(throttle, 1f) * (smokePenaltyValue > 0f ? smokePenalty : 1f);
		if (speed < top)
			speed = Mathf.Min(speed + acceleration * Time.deltaTime, top);
		else if ((speed -= brakes * Time.deltaTime) < top)
			speed = top;
	}

	protected void brake() {
		speed -= brakes * Time.deltaTime;
		if (speed < 0f)
			speed = 0f;
	}

	// Positive amount turns left (counter-clockwise).
	protected void turn(float amount) {
		angle += amount * turningSpeed * (haxFasterTurn ? 2f : 1f) * Time.deltaTime;
	}

	protected void turnLeftTo(float amount, Vector2 targetHeading) {
		turnTo(Mathf.Abs(amount), targetHeading);
	}

	protected void turnRightTo(float amount, Vector2 targetHeading) {
		turnTo(-Mathf.Abs(amount), targetHeading);
	}

	// Turns, but stops at the target heading rather than turning past it.
	void turnTo(float amount, Vector2 targetHeading) {
		float rest = Angle.getAngle(targetHeading) - angle;
		rest -= Mathf.Floor((rest + Mathf.PI) / (2f * Mathf.PI)) * 2f * Mathf.PI;
		float before = angle;
		turn(amount);
		if ((angle - before) * rest > 0f && Mathf.Abs(angle - before) > Mathf.Abs(rest))
			angle = before + rest;
	}

	protected void updatePhysics() {
		if (smokePenaltyValue > 0f)
			smokePenaltyValue -= Time.deltaTime;
		haxFasterTurn = false;
		vel = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * speed;
		transform.position += ((Vector3)vel + vortexVel) * Time.deltaTime;
		vortexVel = Vector3.Lerp(vortexVel, Vector3.zero, Time.deltaTime);
		// Elements keep their own spin; a chain body's segments orient themselves.
		if (!isElement && !(this is PhysicsObjectWithChain))
			transform.rotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);
	}
}
