using UnityEngine;

// The tutorial's choices: first whether the player knows how to swim, then the controls, which Tutorial's phase 2 waits for.
public class TutorialNew : MonoBehaviour {
	public static TutorialNew instance;
	public GameObject knowPanel;
	public GameObject controlPanel;

	void Awake() {
		instance = this;
	}

	void Start() {
		controlPanel.SetActiveRecursively(false);
		GUIScript.instance.isPaused = true;
	}

	void Update() {
		// Phase 2 pauses the game: that is when the controls are chosen.
		if (Tutorial.instance.phase == 2 && GUIScript.instance.isPaused && !controlPanel.active)
			controlPanel.SetActiveRecursively(true);
	}

	// "I know": the lessons on moving (phases 0 and 1) are skipped.
	public void JumpToPathSelection() {
		knowPanel.SetActiveRecursively(false);
		while (Tutorial.instance.phase < 2)
			Tutorial.instance.nextStage();
	}

	// "I don't know": the game goes on with the lessons on moving.
	public void JumpToMove() {
		knowPanel.SetActiveRecursively(false);
		GUIScript.instance.isPaused = false;
	}

	public void ChooseFinger() {
		SetControls(0);
	}

	public void ChooseGyroscopic() {
		SetControls(1);
	}

	private void SetControls(byte accel) {
		GUIScript.instance.accel = accel;
		Saver.Instance.SetAccelerometer(accel);
	}

	public void Accept() {
		controlPanel.SetActiveRecursively(false);
		GUIScript.instance.isPaused = false;
		Tutorial.instance.nextStage();
	}
}
