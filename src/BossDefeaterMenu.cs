using System.Collections;
using UnityEngine;

// The end of a boss level: after the delay the level is completed and saved, the game paused and the menu shown.
public class BossDefeaterMenu : MonoBehaviour {
	public GameObject menu;

	public void DefeatBoss(float delay) {
		StartCoroutine(Defeat(delay));
	}

	private IEnumerator Defeat(float delay) {
		yield return new WaitForSeconds(delay);
		Head.instance.completedLevel.LevelComplete(Application.loadedLevel - 6);
		Head.instance.SaveData();
		GUIScript.instance.isPaused = true;
		menu.SetActiveRecursively(true);
	}
}
