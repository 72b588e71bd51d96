/*
 * Provides a vertical GUITexture scroll bar and the window it scrolls. ScrollBar keeps pos between
 * 0, with the thumb at the top of the track, and 1, at the bottom. It centres the thumb
 * horizontally in the track and clamps drags to the track. After each drag it passes pos to
 * ScrollWindow.move, which shifts all child GUI textures and texts by whole pixels. Start must run
 * before onMove or onMovePad, because those use the bounds it computes.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ScrollBar : HUDObject
{
	public GUITexture scrollBarThumb;
	public ScrollWindow scrollWindow;
	
	private float miny, maxy; 
	protected float pos;
	
	public float GetPos 
	{
	    get { return pos;}
	}
	
	protected virtual void Start() {
		miny = GetComponent<GUITexture>().pixelInset.y;
		// maxy is the highest bottom edge that keeps the whole thumb inside the track.
		maxy = GetComponent<GUITexture>().pixelInset.y + GetComponent<GUITexture>().pixelInset.height - scrollBarThumb.pixelInset.height;
		
		Rect p = scrollBarThumb.pixelInset;
		p.x = GetComponent<GUITexture>().pixelInset.x + GetComponent<GUITexture>().pixelInset.width/2 - scrollBarThumb.pixelInset.width/2;
		// The thumb's y is measured upward in pixels, so pos 0 maps to maxy, the top of the track.
		p.y = (maxy-miny) * (1-pos) + miny;
		
		scrollBarThumb.pixelInset= p;
	}
	
	public override void onTouchDown () {base.onTouchDown();}
	public override void    onTouchUp () {base.onTouchUp();}
	public override void      onClick () {base.onClick();}
	
	public override void onMove (Vector2 position) {
		base.onMove(position);
		
		Rect pinset = scrollBarThumb.pixelInset;
		// Centres the thumb on the touch point. With miny 0, maxy 100, a touch at 60 and a thumb
		// height of 20, y is 50 and pos is 0.5.
		pinset.y = position.y - scrollBarThumb.pixelInset.height/2;
		
		if (pinset.y < miny) pinset.y = miny;
		else if (pinset.y > maxy) pinset.y = maxy;
		
		scrollBarThumb.pixelInset = pinset;
		
		// normalize
		pos = 1 - (pinset.y-miny) / (maxy-miny);
		
		// move scroll window
		if (scrollWindow) scrollWindow.move(pos);
	}

	public void onMovePad(float p)
	{
		// Unlike a drag, pad input clamps pos and moves the thumb but does not move the scroll
		// window.
		if(p > 1)p=1;
		if(p < 0)p=0;

		pos = p;
		Rect pinset = scrollBarThumb.pixelInset;
		pinset.x = GetComponent<GUITexture>().pixelInset.x + GetComponent<GUITexture>().pixelInset.width/2 - scrollBarThumb.pixelInset.width/2;
		pinset.y = (maxy-miny) * (1-pos) + miny;
		
		scrollBarThumb.pixelInset = pinset;
	}
}

public class ScrollWindow : MonoBehaviour
{
	GUITexture[] children;
	GUIText[] textChildren;
	int currentShift;
	
	public int maxShift = 100; // pixels
	
	// Use this for initialization
	void Start (){
		// Children are gathered once at start, so any added later are not moved.
		children = GetComponentsInChildren<GUITexture>();
		textChildren = GetComponentsInChildren<GUIText>();
		
		currentShift = 0;
	}
	
	void moveChildrenVertically(int y) {
		foreach(GUITexture c in children) {
			Rect p = c.pixelInset;
			p.y += y;
			c.pixelInset = p;
		}

		foreach(GUIText c in textChildren) {
			Vector2 p = c.pixelOffset;
			p.y += y;
			c.pixelOffset = p;
		}
	}
	
	public void move(float pos){
		// The shift is truncated to whole pixels, and children move only by the difference from
		// the last shift. With maxShift 100, pos 0.5 moves them up 50 pixels from their start.
		int shift = (int)(pos * maxShift);
		if (shift == currentShift) return;
		
		moveChildrenVertically (shift - currentShift);
		
		currentShift = shift;
	}
}
