using System.Collections.Generic;
using UnityEngine;

// The current slot's achievements, kept in its save text; each is recorded and announced once. Nothing goes to Game Center.
public class AchievementsForGC : MonoBehaviour {
	public static AchievementsForGC instance;
	private List<string> achieved = new List<string>();

	// It lives from scene 0 on; the copy that a second load of scene 0 brings goes.
	void Awake() {
		if (instance) {
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void reportLocalAchive(AchievementID id) {
		string name = id.ToString();
		if (achieved.Contains(name))
			return;
		achieved.Add(name);
		if (Notification.instance)
			Notification.instance.NewNotification(Dict.GetFromDictionary("Achievement"), name.TrimStart('_'), 3f);
	}

	public string PrepareToSave() {
		return string.Join("+", achieved.ToArray());
	}

	public void GetFromSave(string saved) {
		achieved = new List<string>(saved.Split(new char[] {'+'}, System.StringSplitOptions.RemoveEmptyEntries));
	}
}
