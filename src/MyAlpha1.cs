using UnityEngine;

// A pooled chain flash: each time it is switched on, its renderer's tint fades in from clear to endColor.
public class MyAlpha1 : MonoBehaviour {
	public Color endColor = Color.white;
	public float fadeSpeed = 10f;
	Material mat;

	void OnEnable() {
		mat = GetComponent<Renderer>().material;
		Color clear = endColor;
		clear.a = 0f;
		mat.SetColor("_TintColor", clear);
	}

	void Update() {
		mat.SetColor("_TintColor", Color.Lerp(mat.GetColor("_TintColor"), endColor, Time.deltaTime * fadeSpeed));
	}
}
