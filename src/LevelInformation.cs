using UnityEngine;

// The scene's settings, on the main camera: menu or tutorial scene, arena radius and number of depth layers.
public class LevelInformation : MonoBehaviour {
	public static LevelInformation instance;
	public bool mainMenu;
	public bool slotMenu;
	public bool tutorial;
	public float radius = 140f;
	public int levelsDeep = 3;
	public int tutorialDesiredLevel = 1;

	void Awake() {
		instance = this;
	}
}
