using UnityEngine;

// The stages of a boss level: the points each stage needs and the height its corridor reaches.
public class BossLevels : MonoBehaviour {
	public static BossLevels instance;
	public int[] levelPoints;
	public float[] levelDistance;

	void Awake() {
		instance = this;
	}
}
