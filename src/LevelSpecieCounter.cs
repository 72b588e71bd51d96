using UnityEngine;

// Counts the level's creatures by colour tag; when none is left it ends the level, and a race with the rival.
public class LevelSpecieCounter : MonoBehaviour {
	public static LevelSpecieCounter instance;
	public int all_red, all_green, all_blue;
	public int red, green, blue;
	bool ended;

	void Awake() {
		instance = this;
		CompetitiveScoreCounter.done = CompetitiveScoreCounter.continueComp = false;
	}

	void Start() {
		foreach (Specie specie in FindObjectsOfType(typeof(Specie))) {
			if (specie.tag == "Red") all_red++;
			else if (specie.tag == "Green") all_green++;
			else if (specie.tag == "Blue") all_blue++;
		}
		red = all_red;
		green = all_green;
		blue = all_blue;
		ended = red + green + blue == 0; // a scene with no counted creature never ends this way
	}

	void Update() {
		if (CompetitiveScoreCounter.continueComp && CompetitiveAICharacter.instance)
			CompetitiveAICharacter.instance.enabled = false;
		if (ended || red + green + blue > 0)
			return;
		ended = true;
		Head.instance.completedLevel.LevelComplete(Application.loadedLevel - 6);
		Head.instance.SaveData();
		Time.timeScale = 0f;
		GUIScript.instance.isPaused = true;
		LevelClearedMenuInstance.instance.SetActiveRecursively(true);
		LevelClearedMenuInstance.instance.GetComponent<LevelClearedMenuInstance>().setText(Dict.GetFromDictionary("LevelCleared"));
		if (!CompetitiveAICharacter.instance)
			return;
		CompetitiveScoreCounter.done = true;
		CompetitiveResultMenuInstance.instance.SetActiveRecursively(true);
		CompetitiveResultMenuInstance.instance.GetComponent<CompetitiveResultMenuInstance>().setText(CompetitiveScoreCounter.myScore + " : " + CompetitiveScoreCounter.aiScore);
	}
}
