/*
 * Returns to the main menu on click. It shows an optional loader, saves Head's data, deactivates
 * every Activator object, sets the time scale back to 1 and loads through the fade. Hover switches
 * between the hardware and particle cursors.
 */
using UnityEngine;

[RequireComponent (typeof (GUITexture))]
public class QuitButton : ContinousButton
{
	public GameObject loader;
	public bool scale = false;
	
	public override void onClick ()
	{
		if(loader) loader.SetActiveRecursively(true);
		Head.instance.SaveData();
		
		
		
		// Finds every Activator in the scene and deactivates the game object of each one before
		// the scene changes.
		Activator[] activatorTab = (Activator[])(GameObject.FindObjectsOfType(typeof(Activator)));
		
		foreach(Activator act in activatorTab)
		{
			act.gameObject.active = false;
			
			
			
		}
		
		LevelToLoadContainer.instance.level = "MainMenu";
		Time.timeScale = 1;
		
		
		StartCoroutine(MADwhiteFade.Instance.loadWithFadeIn());
	}
		
	public override void onEnter(Vector2 pos)
	{
		base.onEnter(pos);
		GfxCursor.Instance.SetCursor(GfxCursor.GfxCursorType.Hardware);
	}
	
	public override void OnLeave(Vector2 pos)
	{
		base.OnLeave(pos);
		GfxCursor.Instance.SetCursor(GfxCursor.GfxCursorType.Particle);
	}
}
