/*
 * Handles input on the slot selection screen, using per-finger trackers filled each frame by
 * prepareFingerTrackers. In Update, a touch that begins is offered to the main HUD elements only
 * while no overlay is open. It is also offered to each overlay layer (name popup, help, delete
 * confirmation, volume and effects sliders) whose object is active. All of these are skipped while
 * the Store is shown. Touches no element captures become TapScreenEvents, which TapScreen reads.
 * One event raycasts into the scene to select hex slot, child or store buttons, and a frame with
 * none after a quick touch calls character.diveTap. The chosen button is kept in lastSlotButton,
 * and the component exposes itself through a static instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class GUIScriptSlots : MonoBehaviour {
	public bool mouseEmulation = false;
	public Character character;
	public HUDObject[] otherGUIElements;
	public HUDObject[] popUpName;
	public HUDObject[] helpElements;
	public HUDObject[] deletConfirm;
	public HUDObject[] volumeSlider;
	public HUDObject[] fxSlider;
	public HUDObject pauseMenuObject;
	public GameObject pauseMenu;
	public bool isPaused = false;
	public PopUpNameCommponent pupn;
	public GameObject popupName;
	public GameObject helpObject;
	public GameObject deleteConfirmObject;
	public GameObject volumeSliderOb;
	public GameObject fxSliderOb;
	/// <summary>
	/// Assigned in Start through FindObjectOfType, so it stays null until some instance has
	/// started.
	/// </summary>
	public static GUIScriptSlots instance;
	private Cylinder cylinder;
	private Camera cam;
	/// <summary>
	/// lastTouchBeginTime, tapPosition and lastTouch carry one tap across frames. They are recorded
	/// on the first single-event frame and used on the next frame with no events.
	/// </summary>
	private float lastTouchBeginTime;
	private Vector2 tapPosition;
	private float lastTouchTime;
	private bool lastTouch;
	private FingerTracker[] fingerTrackers;
	/// <summary>
	/// The currently selected hex button. TapScreen calls UnSelect on it when another button is
	/// hit, and unselectSlotButton clears it.
	/// </summary>
	private SlotHexButton lastSlotButton;
	private bool justOnce;
	public int check;
	public ArrayList tapScreenEvents = new ArrayList();

	public SlotHexButton slotButton {
		get {return lastSlotButton;}
		set {lastSlotButton = value;}
	}

	private void Start() {
		instance = FindObjectOfType(typeof(GUIScriptSlots)) as GUIScriptSlots;
		cam = Camera.main;
		fingerTrackers = new FingerTracker[6];
		for (int i = 0; i < 6; i++)
			fingerTrackers[i] = new FingerTracker(i);
		Time.timeScale = 1f;
		cylinder = (FindObjectOfType(typeof(Cylinder)) as Cylinder);
		// The name, help and delete overlays start hidden, so CanIClick depends only on the two
		// slider objects at first.
		UnActivate(popupName);
		UnActivate(helpObject);
		UnActivate(deleteConfirmObject);
	}
	
	/// <summary>
	/// A null object is skipped, but check is reset to 0 either way.
	/// </summary>
	private void UnActivate(GameObject go) {
		if (go) {
			go.SetActiveRecursively(false);
		}
		check = 0;
	}

	private void Update() {
		if (!justOnce) {
			justOnce = true;
		}
		tapScreenEvents.Clear();
		prepareFingerTrackers();
		if (!isPaused) {
			if (pauseMenu && pauseMenu.active) {
				pauseMenu.SetActiveRecursively(false);
				Time.timeScale = 1f;
			}
			for (int i=0; i < fingerTrackers.Length; i++) {
				if (!fingerTrackers[i].tracking)
					continue;
				if (fingerTrackers[i].phase==FingerTrackerPhase.Began) {
					fingerTrackers[i].downPressed = null;
					// actionOnLayer does nothing once downPressed is set, so the order of these
					// checks decides which layer wins a touch. CanIClick excludes the main
					// elements whenever any overlay is open, and among overlays the name popup is
					// checked first.
					if (CanIClick()) {
						if (Store.instance == null || !Store.instance.shown) {
							actionOnLayer(otherGUIElements, ref fingerTrackers[i]);
						}
					}
					// popupName, helpObject, deleteConfirmObject, fxSliderOb and volumeSliderOb
					// are read without null checks here and in CanIClick, so all must be assigned.
					if (popupName.active) {
						if (Store.instance == null || !Store.instance.shown) {
							actionOnLayer(popUpName, ref fingerTrackers[i]);
						}
					}
					if (helpObject.active) {
						if (Store.instance == null || !Store.instance.shown) {
							actionOnLayer(helpElements, ref fingerTrackers[i]);
						}
					}
					if (deleteConfirmObject.active) {
						if (Store.instance == null || !Store.instance.shown) {
							actionOnLayer(deletConfirm, ref fingerTrackers[i]);
						}
					}
					if (fxSliderOb.active) {
						if (Store.instance == null || !Store.instance.shown) {
							actionOnLayer(fxSlider, ref fingerTrackers[i]);
						}
					}
					if (volumeSliderOb.active) {
						if (Store.instance == null || !Store.instance.shown) {
							actionOnLayer(volumeSlider, ref fingerTrackers[i]);
						}
					}
					if (fingerTrackers[i].downPressed == null) {
						tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[i]));
					}
				}
				else if (FingerTrackerPhase.Moving == fingerTrackers[i].phase) {
					fingerTrackers[i].moveFramesCount++;
					// While the Store is shown, a captured element gets no moves and the touch is
					// reported as a tap event instead.
					if (fingerTrackers[i].downPressed!=null && 
						(Store.instance == null || !Store.instance.shown)) {
						fingerTrackers[i].downPressed.onMove(fingerTrackers[i].position);
						continue;
					}
					tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[i]));
				}
				else if (FingerTrackerPhase.Ended == fingerTrackers[i].phase) {
					// Likewise, a release while the Store is shown skips onClick and onTouchUp and
					// adds a tap event.
					if (fingerTrackers[i].downPressed!=null && 
						(Store.instance == null || !Store.instance.shown)) {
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
			if (Application.loadedLevel>5 && (mouseEmulation && !cylinder)) {
				if (Input.GetButtonUp("SwimDown")) {
					character.goDeeper();
				}
				if (Input.GetButtonUp("SwimUp"))
					character.goShallower();
			}
		}
		else {
			if (pauseMenu && !pauseMenu.active) {
				pauseMenu.SetActiveRecursively(true);
				Time.timeScale = 0f;
			}
		    for (int j=0; j < fingerTrackers.Length; j++) {
			    if (!fingerTrackers[j].tracking) {
				    continue;
                }
			    if (fingerTrackers[j].phase==FingerTrackerPhase.Began) {
				    fingerTrackers[j].downPressed = null;
				    // While paused, only the name popup layer can capture touches.
				    actionOnLayer(popUpName, ref fingerTrackers[j]);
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
	
	public void unselectSlotButton() {
		lastSlotButton = null;
		check = 0;
	}
	
	/// <summary>
	/// True only when none of the five overlay objects is active. This gates both the main HUD
	/// layer and the scene raycast in TapScreen.
	/// </summary>
	public bool CanIClick() {
		return (!popupName.active && !helpObject.active && !deleteConfirmObject.active && !fxSliderOb.active && !volumeSliderOb.active);
	}
	
	/// <summary>
	/// Acts on the number of uncaptured events. A released finger still adds its Ended event, so
	/// the frame with zero events comes one frame after the release. For example, a touch that
	/// starts at 10.00 s gives an empty frame at about 10.27 s. Since 0.27 &lt; 0.4, a raycast at
	/// the first touch position with mask 512 calls diveTap on the hit collider. A 0.5 s hold does
	/// nothing.
	/// </summary>
	private void TapScreen() {
		if (tapScreenEvents.Count==0) {
			if (lastTouch && Time.realtimeSinceStartup - lastTouchBeginTime < 0.4f) {
				Ray ray = cam.ScreenPointToRay(tapPosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 512) && character!=null) {
					character.diveTap(hit.collider);
				}
			}
			lastTouch = false;
			return;
		}
		if (tapScreenEvents.Count == 1) {
			RaycastHit hit;
			// Any single event while a slider overlay is shown runs a full down, click and up on
			// element 0 of that slider, once per frame. If both sliders are active, only volume is
			// handled.
			if (volumeSliderOb.active) {
				volumeSlider[0].onTouchDown();
				volumeSlider[0].onClick();
				volumeSlider[0].onTouchUp();
			}
			else if (fxSliderOb.active) {
				fxSlider[0].onTouchDown();
				fxSlider[0].onClick();
				fxSlider[0].onTouchUp();
			}
			
			// The start time and position come only from the first frame of a touch, so a drag
			// still taps where it began.
			if (!lastTouch) {
				lastTouchBeginTime = Time.realtimeSinceStartup;
				tapPosition = ((TapScreenEvent)tapScreenEvents[0]).position;
			}
			lastTouch = true;
			lastTouchTime = Time.realtimeSinceStartup;
			Ray ray = cam.ScreenPointToRay(((TapScreenEvent)tapScreenEvents[0]).position);
			
			// Selection happens only on the release frame, only with no overlay open, and only for
			// colliders in mask 256.
			if (CanIClick() && Physics.Raycast(ray, out hit, float.PositiveInfinity, 256) && ((TapScreenEvent)tapScreenEvents[0]).phase==FingerTrackerPhase.Ended) {
				SlotHexButton hexButton = hit.collider.GetComponent<SlotHexButton>();
				if (!hexButton) {
					// If the hit collider has no SlotHexButton, the one two levels up is used.
					// This requires such colliders to have a grandparent.
					hexButton = hit.collider.transform.parent.parent.GetComponent<SlotHexButton>();
				}
				if (hexButton) {
					// Hitting a different button calls UnSelect on the previous one. Hitting the
					// same button again just calls OnHit again.
					if (lastSlotButton == null) {
						lastSlotButton = hexButton;
					}
					else if (lastSlotButton != hexButton) {
						lastSlotButton.UnSelect();
						lastSlotButton = hexButton;
					}
					hexButton.OnHit();
				}
				// The child and store checks run on the same collider regardless of the hex button
				// result, so one hit can trigger several handlers.
				SlotHexButton_child hexButtonChild = hit.collider.GetComponent<SlotHexButton_child>();
				if (hexButtonChild) {
					hexButtonChild.OnHit();
				}
				StoreButton storeButton = hit.collider.GetComponent<StoreButton>();
				if (storeButton) {
					storeButton.onClick();
				}
			}
			return;
		}
		// Two events keep lastTouch set without recording a start time or position. The next empty
		// frame therefore compares against whatever was recorded earlier. Three or more events
		// change nothing.
		if (tapScreenEvents.Count == 2) {
			lastTouch = true;
			lastTouchTime = Time.realtimeSinceStartup;
			return;
		}
	}

	/// <summary>
	/// Fills slots 0–4 with touches matched by fingerId and slot 5 with the emulated mouse. Unseen
	/// slots are marked Ended for one frame, and slots marked Ended on the previous call are
	/// detached at the start of this one.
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
				fingerTrackers[5].isTrackingInThisFrame = false;
			} else if (fingerTrackers[5].tracking) {
				fingerTrackers[5].isTrackingInThisFrame = true;
				fingerTrackers[5].position = Input.mousePosition;
				fingerTrackers[5].phase = FingerTrackerPhase.Moving;
			}
		}
		for (int k=0; k<touchCount; k++) {
			if (Input.touches[k].phase!=TouchPhase.Began && Input.touches[k].phase!=TouchPhase.Stationary && 
				Input.touches[k].phase!=TouchPhase.Moved) {
				continue;
			}
			int indx = -1;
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
	/// Null entries and inactive objects are skipped. The first element in array order whose
	/// GUITexture hits the offset position captures the finger and receives onTouchDown.
	/// </summary>
	private void actionOnLayer(HUDObject[] layer, ref FingerTracker ft) {
		if (layer == null) {
			return;
		}
		if (ft.downPressed == null) {
			foreach(HUDObject hudObject in layer) {
				if (hudObject == null) {
					continue;
				}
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
