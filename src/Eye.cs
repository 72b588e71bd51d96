/*
 * When an eye is destroyed after its partner, it passes its stored BigBellyAss array to
 * headBigBelly.
 */
using UnityEngine;

public class Eye : MonoBehaviour {
	public Eye otherEye;
	public BigBelly headBigBelly;
	public BigBellyAss[] headBigBellyAsses;
	
	void OnDestroy()
	{
		if (otherEye == null)
		{
			//Last eye in the world
			headBigBelly.asses = headBigBellyAsses;
		}
	}
}
