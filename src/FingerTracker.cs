using UnityEngine;

// One finger (slot 5: the mouse) that GUIScriptSlots/GUIScriptGene follow from touch-down to release.
public struct FingerTracker {
	public bool tracking;
	public bool isTrackingInThisFrame;
	public int fingerId;
	public int moveFramesCount;
	public Vector2 position;
	public FingerTrackerPhase phase;
	public HUDObject downPressed;

	// The slot index is the tracker's place in its router's array; a free tracker holds no finger (-1).
	public FingerTracker(int index) : this() {
		fingerId = -1;
	}

	public void attachFinger(int fingerId) {
		tracking = true;
		this.fingerId = fingerId;
		moveFramesCount = 0;
	}

	public void attachMouse() {
		attachFinger(-1);
	}

	public void detachFinger() {
		tracking = false;
		fingerId = -1;
		downPressed = null;
	}
}
