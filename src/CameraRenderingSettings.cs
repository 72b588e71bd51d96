using UnityEngine;

// Rendering switches of its camera; the stand-in has no RenderSettings, so the fog switch is kept here.
public class CameraRenderingSettings : MonoBehaviour {
	public static CameraRenderingSettings instance;
	public bool fog = true;

	void Awake() {
		instance = this;
	}

	public void SetFog(bool enable) {
		fog = enable;
	}
}
