using UnityEngine;
using System.Collections;

// The smoke a big creature lets out when it loses an element: its ParticleEmitter emits for a moment.
public class SmokeFarter : MonoBehaviour {
	public float duration = 0.5f;

	public void Fart() {
		StartCoroutine(Puff());
	}

	IEnumerator Puff() {
		ParticleEmitter emitter = GetComponent<ParticleEmitter>();
		emitter.emit = true;
		yield return new WaitForSeconds(duration);
		emitter.emit = false;
	}
}
