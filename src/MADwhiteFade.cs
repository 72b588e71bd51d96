using System.Collections;
using UnityEngine;

// The white fade between scenes. It lives from scene 0 ("LOADER") on, and takes scene 0 on to LevelToLoadContainer's level.
[RequireComponent(typeof(GUITexture))]
public class MADwhiteFade : MonoBehaviour {
	public static MADwhiteFade Instance;
	public float fadeTime = 0.5f;
	private float alpha;

	void Awake() {
		// Scene 0 is loaded again by ResetButton: the copy it brings goes.
		if (Instance) {
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0f);
	}

	void Update() {
		if (Application.loadedLevel == 0)
			Application.LoadLevel(LevelToLoadContainer.instance.level);
	}

	void OnLevelWasLoaded(int level) {
		StartCoroutine(Fade(0f));
	}

	// Started by the caller on itself: fades to white, then loads the level named in LevelToLoadContainer.
	public IEnumerator loadWithFadeIn() {
		yield return StartCoroutine(Fade(1f));
		Application.LoadLevel(LevelToLoadContainer.instance.level);
	}

	// Real time, since the game may be paused at time scale 0.
	private IEnumerator Fade(float to) {
		float from = alpha, start = Time.realtimeSinceStartup;
		float t = 0f;
		while (t < 1f) {
			t = Mathf.Clamp01((Time.realtimeSinceStartup - start) / fadeTime);
			alpha = Mathf.Lerp(from, to, t);
			GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, alpha);
			yield return null;
		}
	}
}
