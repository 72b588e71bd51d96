using UnityEngine;

// The stages of a boss level: the points each stage needs and the height its corridor reaches; the points eaten here move the character on.
public class BossLevels : MonoBehaviour {
	public static BossLevels instance;
	public int[] levelPoints;
	public float[] levelDistance;
	private long lastScore = -1;
	private int points;

	void Awake() {
		instance = this;
	}

	// Only gains count: a bite, or the first level-up (which banks no score), takes nothing back.
	void Update() {
		long score = Head.instance.globalScore;
		if (lastScore >= 0 && score > lastScore)
			points += (int)(score - lastScore);
		lastScore = score;
		Character.instance.BossLevelUp(points);
	}
}
