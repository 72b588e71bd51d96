/*
 * Draws a cursor object that follows the mouse, or the first queued screen tap, at a fixed depth
 * in front of a camera, and switches between the system cursor and a rendered particle cursor. The
 * first access to Instance creates it from a prefab and runs Initialize once. Initialize finds the
 * camera and renderers that SetCursor and LateUpdate then rely on.
 */
using UnityEngine;
using System.Linq;

public class GfxCursor : MonoBehaviour
{
	[System.Flags]
	public enum GfxCursorType
	{
		Hardware = 1 << 0,
		Particle = 1 << 1
	}

	public Camera cam;

	private Renderer[] rens;
	private int nonParticlePart;
	private bool maskParticleCursor;
	
	public static GfxCursor _gfxCursor;

	private float cooldownTime;

	/// <summary>
	/// The prefab is loaded and set up only while no instance exists, so Initialize runs before any
	/// SetCursor call made through this property.
	/// </summary>
	public static GfxCursor Instance {
		get{
			if (_gfxCursor == null)
			{
				var go = Instantiate(Resources.Load("Prefabs/cursor", typeof(GameObject))) as GameObject;
				go.name = "Cursor";
				_gfxCursor = go.GetComponent<GfxCursor>();
				_gfxCursor.Initialize();
			}
			return _gfxCursor;
		}
	}
	
	private void Initialize()
	{
		if (cam == null)
		{
			// The camera is tried as the main camera first and then any camera in the scene; with
			// neither, the component disables itself and LateUpdate stops.
			cam = Camera.main;
			if (cam == null)
			{
				cam = FindObjectOfType(typeof(Camera)) as Camera;
				if (cam == null)
				{
					Debug.LogWarning("Cannot find camera for gfxCursor, disabling script");
					enabled = false;
					return;
				}
			}
		}

		// Inactive children are included. nonParticlePart becomes the index of the first
		// MeshRenderer, and it stays 0 when there is none.
		rens = transform.GetComponentsInChildren<Renderer>(true);
		for (int i = 0 ; i < rens.Length ; i++)
		{
			if (rens[i] is MeshRenderer)
			{
				nonParticlePart = i;
				break;
			}
		}

		// Scenes with a build index below 6 always get the hardware cursor, and the particle
		// cursor stays hidden whatever type is requested.
		maskParticleCursor = (Application.loadedLevel < 6);
	
		//Disable the renders
		for (int i = 0 ; i < rens.Length ; i++)
			rens[i].enabled = false;
		
		//Set the default cursor
		SetCursor(GfxCursorType.Particle);
	}
	
	void OnDisable(){
	}
	
	void OnEnable(){
	}
	
	

	public void SetCursor(GfxCursorType cursorType)
	{
		// Example: a Particle-only request with masking off gives hard=false and part=true; with
		// masking on, the same request gives hard=true and part=false.
		var hard = (maskParticleCursor || ((cursorType & GfxCursorType.Hardware) == GfxCursorType.Hardware));
		var part = (!maskParticleCursor && ((cursorType & GfxCursorType.Particle) == GfxCursorType.Particle));
		
		Cursor.visible = hard;

		var nonParticleEnabled = rens[nonParticlePart].enabled;
		if (part && !nonParticleEnabled)
		{
		}
		else if (!part && nonParticleEnabled)
		{
			// Turning the mesh part off also clears the particle system and its children, so no
			// leftover particles stay on screen.
			GetComponent<ParticleSystem>().Clear(true);
		}
		rens[nonParticlePart].enabled = part;
	}
	
	void LateUpdate()
	{
		var from = cam.ScreenPointToRay(Input.mousePosition);
		if (GUIScript.instance && GUIScript.instance.tapScreenEvents.Count > 0)
			from = cam.ScreenPointToRay (((TapScreenEvent)GUIScript.instance.tapScreenEvents[0]).position);

		// The cursor sits 5 units along the ray through the pointer, and a queued tap position
		// replaces the mouse position.
		transform.position = from.origin + from.direction*5.0f;
	}
}
