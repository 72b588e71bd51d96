/*
 * Turns touches, and optionally the mouse, into per-finger trackers each frame and sends them to
 * HUD buttons or collects them as screen taps. prepareFingerTrackers puts up to five touches in
 * slots 0–4 and the emulated mouse in slot 5, and gives each slot a Began, Moving or Ended phase.
 * Update then acts on each phase. On Began it hit-tests Layer1 and lets one element capture the
 * finger as downPressed. Moves go to that element, and on Ended it clicks if the finger is still
 * over the element. Touches no element captured become TapScreenEvents, which are rebuilt every
 * frame; isPaused shows the pause menu and freezes time.
 */
using System.Collections;
using UnityEngine;

public class GUIScriptGene : MonoBehaviour {
	/// <summary>
	/// When true, the "Movement" button drives tracker slot 5 as a pseudo-finger. The SwimDown and
	/// SwimUp buttons steer the character, but only when the scene has no Cylinder.
	/// </summary>
	public bool mouseEmulation = false;
	public Character character;
	public HUDObject[] Layer1;
	public HUDObject pauseMenuObject;
	public GameObject PauseMenu;
	public bool isPaused = false;
	private Cylinder cylinder;
	private Vector2 tapPosition;
	private FingerTracker[] fingerTrackers;
	/// <summary>
	/// Holds one TapScreenEvent per tracked finger that no HUD element captured this frame.
	/// </summary>
	public ArrayList tapScreenEvents = new ArrayList();

	private void Start() {
		// Slots 0–4 take real touches; slot 5 is reserved for mouse emulation.
		fingerTrackers = new FingerTracker[6];
		for (int i=0; i < 6; i++)
			fingerTrackers[i] = new FingerTracker(i);
		// timeScale is global and carries across scene loads, and the paused branch sets it to 0,
		// so it is reset here.
		Time.timeScale = 1f;
		cylinder = FindObjectOfType(typeof(Cylinder)) as Cylinder;
	}

	private void Update() {
		// Cleared before the trackers are refreshed, so the list only ever holds this frame's
		// events.
		tapScreenEvents.Clear();
		prepareFingerTrackers();
		if (!isPaused) {
			if (PauseMenu && PauseMenu.active) {
				PauseMenu.SetActiveRecursively(false);
				Time.timeScale = 1f;
			}
			for (int i=0; i < fingerTrackers.Length; i++) {
				if (!fingerTrackers[i].tracking)
					continue;
				if (fingerTrackers[i].phase==FingerTrackerPhase.Began) {
					// actionOnLayer only searches when downPressed is null. Resetting it lets a
					// new touch in a reused slot capture a fresh element instead of keeping the
					// old one.
					fingerTrackers[i].downPressed = null;
					actionOnLayer(Layer1, ref fingerTrackers[i]);
					// Still null means no active Layer1 element was under the finger, so the touch
					// counts as a screen tap.
					if (fingerTrackers[i].downPressed == null) {
						tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[i]));
					}
				}
				else if (FingerTrackerPhase.Moving == fingerTrackers[i].phase) {
					fingerTrackers[i].moveFramesCount++;
					// A captured finger reports its moves only to its element and produces no tap
					// event.
					if (fingerTrackers[i].downPressed!=null) {
						fingerTrackers[i].downPressed.onMove(fingerTrackers[i].position);
						continue;
					}
					tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[i]));
				}
				else if (FingerTrackerPhase.Ended == fingerTrackers[i].phase) {
					if (fingerTrackers[i].downPressed!=null) {
						// The click fires only if the finger is released over the element it
						// pressed. onTouchUp fires either way, so dragging off a button cancels
						// the click but still releases the button.
						if (fingerTrackers[i].downPressed.gameObject.GetComponent<GUITexture>().HitTest(fingerTrackers[i].position+Saver.guiTransform)) {
							fingerTrackers[i].downPressed.onClick();
						}
						fingerTrackers[i].downPressed.onTouchUp();
						continue;
					} 
					tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[i]));
				}
			}
			TapScreen();
			if (mouseEmulation && !cylinder) {
				if (Input.GetButtonUp("SwimDown")) {
					character.goDeeper();
				}
				if (Input.GetButtonUp("SwimUp"))
					character.goShallower();
			}
		}
		else {
			// The menu is toggled only when its state differs, so the pause menu and time freeze
			// are not reapplied every frame.
			if (PauseMenu && !PauseMenu.active) {
				PauseMenu.SetActiveRecursively(true);
				Time.timeScale = 0f;
			}
			for (int j=0; j < fingerTrackers.Length; j++) {
				if (!fingerTrackers[j].tracking)
					continue;
				// No layer is hit-tested while paused, so new touches are always taps. A finger
				// captured before pausing still gets its onMove, onClick and onTouchUp.
				if (fingerTrackers[j].phase==FingerTrackerPhase.Began) {
					fingerTrackers[j].downPressed = null;
					if (fingerTrackers[j].downPressed == null) {
						tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[j]));
					}
				}
				else if (FingerTrackerPhase.Moving == fingerTrackers[j].phase) {
					fingerTrackers[j].moveFramesCount++;
					if (fingerTrackers[j].downPressed!=null) {
						fingerTrackers[j].downPressed.onMove(fingerTrackers[j].position);
						continue;
					}
					tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[j]));
				}
				else if (FingerTrackerPhase.Ended == fingerTrackers[j].phase) {
					if (fingerTrackers[j].downPressed!=null) {
						if (fingerTrackers[j].downPressed.gameObject.GetComponent<GUITexture>().HitTest(fingerTrackers[j].position+Saver.guiTransform)) {
							fingerTrackers[j].downPressed.onClick();
						}
						fingerTrackers[j].downPressed.onTouchUp();
						continue;
					} 
					tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[j]));
				}
			}
		}
	}

	private void TapScreen() {
	}

	/// <summary>
	/// Order matters. Slots marked Ended last frame are detached first and every flag is cleared;
	/// then mouse and touches re-mark live slots, and any unmarked slot becomes Ended. A lifted
	/// finger therefore shows Ended for exactly one frame, when Update releases its element, and
	/// its slot is freed on the next call.
	/// </summary>
	private void prepareFingerTrackers() {
		int touchCount = Input.touchCount;
		for (int i=0; i<6; i++) {
			if (fingerTrackers[i].tracking && fingerTrackers[i].phase==FingerTrackerPhase.Ended) {
				fingerTrackers[i].detachFinger();
			}
		}
		for (int j=0; j<6; j++) {
			fingerTrackers[j].isTrackingInThisFrame = false;
		}
		if (mouseEmulation) {
			if (Input.GetButton("Movement") && !fingerTrackers[5].tracking) {
				fingerTrackers[5].attachMouse();
				fingerTrackers[5].attachMouse();
				fingerTrackers[5].phase = FingerTrackerPhase.Began;
				fingerTrackers[5].isTrackingInThisFrame = true;
				fingerTrackers[5].position = Input.mousePosition;
			} else if (!Input.GetButton("Movement") && fingerTrackers[5].tracking) {
				// Leaving the flag false lets the final loop mark slot 5 Ended, which is how a
				// mouse release reaches Update.
				fingerTrackers[5].isTrackingInThisFrame = false;
			} else if (fingerTrackers[5].tracking) {
				fingerTrackers[5].isTrackingInThisFrame = true;
				fingerTrackers[5].position = Input.mousePosition;
				fingerTrackers[5].phase = FingerTrackerPhase.Moving;
			}
		}
		for (int k=0; k<touchCount; k++) {
			// Ended and Canceled touches are skipped, so their slot goes unmarked and ends up
			// Ended below.
			if (Input.touches[k].phase!=TouchPhase.Began && Input.touches[k].phase!=TouchPhase.Stationary && 
				Input.touches[k].phase!=TouchPhase.Moved) {
				continue;
			}
			int indx = -1;
			// A known fingerId keeps its slot and is reported as Moving, even when the touch is
			// Stationary.
			for (int l=0; l<5; l++) {
				if (!fingerTrackers[l].tracking) {
					continue;
				}
				if (fingerTrackers[l].fingerId==Input.touches[k].fingerId) {
					indx = l;
					fingerTrackers[l].isTrackingInThisFrame = true;
					fingerTrackers[l].phase = FingerTrackerPhase.Moving;
					fingerTrackers[l].position = Input.touches[k].position;
					break;
				}
			}
			if (indx!=-1) {
				continue;
			}
			int freeIndx = -1;
			// A new finger takes the lowest free slot of 0–4. If all five are busy, the touch is
			// ignored.
			for (int m=0; m<5; m++) {
				if (!fingerTrackers[m].tracking) {
					freeIndx = m;
					break;
				}
			}
			if (freeIndx>=0) {
				fingerTrackers[freeIndx].isTrackingInThisFrame = true;
				fingerTrackers[freeIndx].attachFinger(Input.touches[k].fingerId);
				fingerTrackers[freeIndx].phase = FingerTrackerPhase.Began;
				fingerTrackers[freeIndx].position = Input.touches[k].position;
			}
		}
		for (int n=0; n<6; n++) {
			if (!fingerTrackers[n].isTrackingInThisFrame)
				fingerTrackers[n].phase = FingerTrackerPhase.Ended;
		}
	}

	private void tapScreenDown() {
	}

	private void tapScreenMove(Vector2 position) {
	}

	private void tapScreenUp() {
	}

	/// <summary>
	/// Returns at once for a null layer or an already captured finger. Otherwise the first active
	/// element, in array order, whose GUITexture hits the offset position captures the finger and
	/// gets onTouchDown, so earlier entries win where elements overlap.
	/// </summary>
	private void actionOnLayer(HUDObject[] layer, ref FingerTracker ft) {
		if (layer == null) {
			return;
		}
		if (ft.downPressed == null) {
			foreach(HUDObject hudObject in layer) {
				if (!hudObject.gameObject.active) {
					continue;
				}
				if (hudObject.gameObject.GetComponent<GUITexture>().HitTest(ft.position+Saver.guiTransform)) {
					ft.downPressed = hudObject;
					hudObject.onTouchDown();
					break;
				}
			}
		}
	}
}
