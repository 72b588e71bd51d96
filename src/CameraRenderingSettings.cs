using UnityEngine;

// Rendering switches of the camera it sits on: the scene's fog, as ObjectHolder asks for the platform.
public class CameraRenderingSettings : MonoBehaviour {
	public static CameraRenderingSettings instance;

	void Awake() {
		instance = this;
	}

	public void SetFog(bool enable) {
		RenderSettings.fog = enable;
	}
}
