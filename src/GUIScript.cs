using System.Collections;
using UnityEngine;

// Touch router of the main menu and the levels: HUD layers, hexagon taps on the map, the character's steering and dives, and the camera.
public class GUIScript : MonoBehaviour {
	public static GUIScript instance;
	public bool mouseEmulation = true;
	public HUDObject[] Layer1;
	public HUDObject[] pauseLayer;
	public GameObject pauseMenu;
	public bool isPaused = false;
	public byte accel;
	public ArrayList tapScreenEvents = new ArrayList();
	private bool pauseShown;
	private Camera cam;
	private FingerTracker[] fingerTrackers;
	private bool lastTouch;
	private float lastTouchBeginTime;
	private Vector2 tapPosition;
	private float pinchDistance;
	private HUDObject hovered;

	void Awake() {
		instance = this;
		accel = Saver.Instance.GetAccelerometer();
	}

	void Start() {
		cam = Camera.main;
		fingerTrackers = new FingerTracker[6];
		for (int i = 0; i < 6; i++)
			fingerTrackers[i] = new FingerTracker(i);
		Time.timeScale = 1f;
		if (pauseMenu)
			pauseMenu.SetActiveRecursively(false);
	}

	void Update() {
		tapScreenEvents.Clear();
		prepareFingerTrackers();
		if (isPaused != pauseShown) {
			pauseShown = isPaused;
			Time.timeScale = isPaused ? 0f : 1f;
			if (pauseMenu)
				pauseMenu.SetActiveRecursively(isPaused);
		}
		for (int i = 0; i < fingerTrackers.Length; i++) {
			if (!fingerTrackers[i].tracking)
				continue;
			if (fingerTrackers[i].phase == FingerTrackerPhase.Began) {
				fingerTrackers[i].downPressed = null;
				// While paused only the pause layer (pause, tutorial and end menus) takes presses.
				actionOnLayer(isPaused ? pauseLayer : Layer1, ref fingerTrackers[i]);
			}
			else if (fingerTrackers[i].phase == FingerTrackerPhase.Moving) {
				fingerTrackers[i].moveFramesCount++;
				if (fingerTrackers[i].downPressed != null)
					fingerTrackers[i].downPressed.onMove(fingerTrackers[i].position);
			}
			else if (fingerTrackers[i].downPressed != null) {
				if (fingerTrackers[i].downPressed.GetComponent<GUITexture>().HitTest(fingerTrackers[i].position + Saver.guiTransform))
					fingerTrackers[i].downPressed.onClick();
				fingerTrackers[i].downPressed.onTouchUp();
			}
			if (fingerTrackers[i].downPressed == null)
				tapScreenEvents.Add(new TapScreenEvent(fingerTrackers[i]));
		}
		Hover(isPaused ? pauseLayer : Layer1);
		if (isPaused)
			return;
		if (LevelInformation.instance.mainMenu)
			TapMap();
		else if (Character.instance)
			Steer(Character.instance);
	}

	// The camera keeps 10 units in front of the character's layer (layers lie 10 apart in z).
	void LateUpdate() {
		if (Character.instance && !LevelInformation.instance.mainMenu)
			cam.transform.position = Character.instance.transform.position + new Vector3(0f, 0f, -10f);
	}

	public void FixAccelAxis() {
		Saver.Instance.SetAccAxis(Input.acceleration);
	}

	// A tap released on a hexagon selects it, or plays its level if it is already selected.
	private void TapMap() {
		RaycastHit hit;
		foreach (TapScreenEvent tap in tapScreenEvents) {
			if (tap.phase != FingerTrackerPhase.Ended || !Physics.Raycast(cam.ScreenPointToRay(tap.position), out hit, float.PositiveInfinity))
				continue;
			HexagonButton hex = hit.collider.GetComponent<HexagonButton>();
			if (hex && hex.IsSelected)
				hex.PlayLevel();
			else if (hex)
				hex.Select();
		}
	}

	private void Steer(Character c) {
		int n = tapScreenEvents.Count;
		TapScreenEvent first = n > 0 ? (TapScreenEvent)tapScreenEvents[0] : null;
		if (accel == 1) {
			Vector3 tilt = Input.acceleration - Saver.Instance.GetAccAxis();
			Follow(c, new Vector2(tilt.x, tilt.y) * 2f);
		}
		else if (accel == 2)
			Follow(c, new Vector2(Input.GetAxis("PadHorizontal"), Input.GetAxis("PadVertical")));
		else {
			// Finger mode: one held touch (or the mouse) is the point to swim to, on the character's layer.
			c.move = n == 1 && first.phase != FingerTrackerPhase.Ended;
			if (c.move) {
				Ray ray = cam.ScreenPointToRay(first.position);
				c.setFollowPoint(ray.GetPoint((c.transform.position.z - ray.origin.z) / ray.direction.z));
			}
		}
		if (!c.cylinder) {
			// Spreading two fingers dives, pinching them rises.
			if (n == 2) {
				float d = Vector2.Distance(first.position, ((TapScreenEvent)tapScreenEvents[1]).position);
				if (pinchDistance == 0f)
					pinchDistance = d;
				else if (Mathf.Abs(d - pinchDistance) > Screen.height * 0.1f) {
					if (d > pinchDistance)
						c.goDeeper();
					else
						c.goShallower();
					pinchDistance = d;
				}
			}
			else
				pinchDistance = 0f;
			if (Input.GetButtonUp("SwimDown") || Input.GetButtonUp("PadSwimDown"))
				c.goDeeper();
			if (Input.GetButtonUp("SwimUp") || Input.GetButtonUp("PadSwimUp"))
				c.goShallower();
		}
		// A single touch lifted within 0.4 s is a quick tap; a second finger spoils it.
		if (n == 0 && lastTouch && Time.realtimeSinceStartup - lastTouchBeginTime < 0.4f)
			QuickTap(c);
		if (n > 0 && !lastTouch) {
			lastTouchBeginTime = Time.realtimeSinceStartup;
			tapPosition = first.position;
		}
		if (n > 1)
			lastTouchBeginTime = -1f;
		lastTouch = n > 0;
	}

	private void Follow(Character c, Vector2 dir) {
		c.move = dir.magnitude > 0.1f;
		c.setFollowPoint((Vector2)c.transform.position + dir * 10f);
	}

	// On cylinder levels a tap on layer 9 (mask 512) dives there; otherwise it is the special ability, on the head or not.
	private void QuickTap(Character c) {
		RaycastHit hit;
		if (c.cylinder && Physics.Raycast(cam.ScreenPointToRay(tapPosition), out hit, float.PositiveInfinity, 512))
			c.diveTap(hit.collider);
		else
			c.specialAbility(Vector2.Distance(cam.WorldToScreenPoint(Head.instance.transform.position), tapPosition) < Screen.height * 0.1f);
	}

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
		// The mouse is followed only while no finger touches, since touches also move the mouse.
		if (mouseEmulation && touchCount == 0) {
			if (Input.GetButton("Movement") && !fingerTrackers[5].tracking) {
				fingerTrackers[5].attachMouse();
				fingerTrackers[5].phase = FingerTrackerPhase.Began;
				fingerTrackers[5].isTrackingInThisFrame = true;
				fingerTrackers[5].position = Input.mousePosition;
			} else if (Input.GetButton("Movement") && fingerTrackers[5].tracking) {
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
				if (fingerTrackers[l].tracking && fingerTrackers[l].fingerId==Input.touches[k].fingerId) {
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
			for (int m=0; m<5; m++) {
				if (!fingerTrackers[m].tracking) {
					fingerTrackers[m].isTrackingInThisFrame = true;
					fingerTrackers[m].attachFinger(Input.touches[k].fingerId);
					fingerTrackers[m].phase = FingerTrackerPhase.Began;
					fingerTrackers[m].position = Input.touches[k].position;
					break;
				}
			}
		}
		for (int n=0; n<6; n++) {
			if (!fingerTrackers[n].isTrackingInThisFrame)
				fingerTrackers[n].phase = FingerTrackerPhase.Ended;
		}
	}

	// The mouse over a button that uses hover: onEnter as it comes on, OnLeave as it goes off.
	private void Hover(HUDObject[] layer) {
		Vector2 m = Input.mousePosition;
		HUDObject over = null;
		if (layer != null)
			foreach (HUDObject h in layer)
				if (h && h.useHover && h.gameObject.active && h.GetComponent<GUITexture>().HitTest(m + Saver.guiTransform))
					over = h;
		if (over == hovered)
			return;
		if (hovered)
			hovered.OnLeave(m);
		if (over)
			over.onEnter(m);
		hovered = over;
	}

	private void actionOnLayer(HUDObject[] layer, ref FingerTracker ft) {
		if (layer == null) {
			return;
		}
		foreach(HUDObject hudObject in layer) {
			if (hudObject == null || !hudObject.gameObject.active) {
				continue;
			}
			if (hudObject.GetComponent<GUITexture>().HitTest(ft.position+Saver.guiTransform)) {
				ft.downPressed = hudObject;
				hudObject.onTouchDown();
				break;
			}
		}
	}
}
