using UnityEngine;

// A swimmer with a tail: its Chain and the tail's wave while swimming forward.
public class PhysicsObjectWithChain : PhysicsObject {
	public Chain chain;
	public float chainFlowFrequencyForward = 5f;
	public float chainFlowAmplitudeForward = 0.02f;
}
