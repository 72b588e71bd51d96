/*
 * A checkbox whose state drives the game's pause flag. A click copies the state into
 * GUIScript.isPaused, clears any notification when pausing, and shows the hardware cursor while
 * paused. Outside the level menu, Escape and the gamepad start button toggle it, and losing focus
 * or a system pause pauses the game. It hides itself when a tutorial is present.
 */
using UnityEngine;

[RequireComponent (typeof (GUITexture))]
public class PauseButton : CheckBoxButton {
	
	GUIScript guiScript;
	GfxCursor gfxCursor;
	
	// Use this for initialization
	public override void Start () {
	
		// Execution continues after hiding, so base setup still runs and the references below are
		// still cached.
		if(TutorialNew.instance)
			gameObject.SetActiveRecursively(false);
		
		base.Start();
		guiScript = GUIScript.instance;
		gfxCursor = GfxCursor.Instance;
	}
	
	public bool IsLevelMenu
	{
		get
		{
			// Scene index 3 is the scene where keys and focus loss leave pause untouched.
			return Application.loadedLevel == 3;
		}
	}
	
	// Update is called once per frame
	public override void Update () {
	
		base.Update();
		// Continue unpauses without this checkbox: it follows, so the next press pauses again.
		if(!guiScript.isPaused)
			state = false;
		
		if(!IsLevelMenu)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				onClick();
				// onTouchUp follows onClick, as a touch release would.
				onTouchUp();
			}
			
			// Start only pauses: it is ignored while the state is already on, so resuming needs
			// Escape or a click.
			if(!state && GamePadButtonsList.StartButtonPressed())
			{
				onClick();
				onTouchUp();
			}
		}
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void OnApplicationFocus(bool focusStatus) {
		// Focus loss only pauses, and only when the game is not paused already; regaining focus
		// leaves the game paused.
		if(!IsLevelMenu && !focusStatus)
		{
			if(!guiScript.isPaused)
				onClick();
		}
	}
	
	void OnApplicationPause(bool pauseStatus) {
		if(!IsLevelMenu && pauseStatus)
		{
			if(!guiScript.isPaused)
				onClick();
		}
	}
	
	public override void onClick(){
		base.onClick();
		// The flag follows the state the base click has just toggled.
		guiScript.isPaused = state;
		if(guiScript.isPaused&&Notification.instance!=null){
			Notification.instance.ClearNotification();
		}
		gfxCursor.SetCursor(guiScript.isPaused ? GfxCursor.GfxCursorType.Hardware : GfxCursor.GfxCursorType.Particle);
	}
	
	public override void onEnter(Vector2 pos)
	{
		base.onEnter(pos);
		gfxCursor.SetCursor(GfxCursor.GfxCursorType.Hardware);
	}
	
	public override void OnLeave(Vector2 pos)
	{
		base.OnLeave(pos);
		gfxCursor.SetCursor(GfxCursor.GfxCursorType.Particle);
	}
}
