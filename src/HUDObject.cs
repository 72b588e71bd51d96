/*
 * Base class for GUITexture HUD elements. Every hook is an empty virtual method, so subclasses
 * override only the touch, click, move, enter and leave events they need.
 */
using UnityEngine;

[RequireComponent (typeof(GUITexture))]
public class HUDObject : MonoBehaviour {
	
	public bool useHover = false;
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	public virtual void onTouchDown()
	{
		
	}
	
	public virtual void onTouchUp()
	{
		
	}
	
	public virtual void onClick()
	{
		
	}
	
	public virtual void onMove(Vector2 position)
	{
		
	}
	
	public virtual void onEnter(Vector2 pos)
	{
		
	}
	
	public virtual void OnLeave(Vector2 pos)
	{
		
	}	
}
