using UnityEngine;

// A touch of this frame that pressed no HUD element, as the GUI routers pass it on.
public class TapScreenEvent {
	public Vector2 position;
	public FingerTrackerPhase phase;

	public TapScreenEvent(FingerTracker ft) {
		position = ft.position;
		phase = ft.phase;
	}
}
