/*
 * Two touch buttons, placed at start on either side of the screen centre. Each saves English or
 * Polish as the language, refreshes the dictionary and hides their shared parent. Both also run in
 * edit mode, so the placement applies in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof (GUITexture))]
public class EnLangButton : MonoBehaviour
{

	void Start()
	{
		Rect r = GetComponent<GUITexture>().pixelInset;
		// Centres the inset and shifts it one width left: for an 800-wide screen and a 100-wide
		// texture, x = 400-50-100 = 250.
		r.x = Screen.width/2-r.width/2-r.width;
		r.y = Screen.height/2;
		GetComponent<GUITexture>().pixelInset = r;
	}
	
	void Update()
	{
	
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.touches[i].phase != TouchPhase.Began)
				continue;
			// Only touches that begin this frame count, and their positions are offset by
			// Saver.guiTransform before the hit test.
			if(GetComponent<GUITexture>().HitTest(Input.touches[i].position + Saver.guiTransform))		
			{
				// The language is saved only when a Saver instance exists, but the dictionary is
				// refreshed either way.
				if(Saver.Instance) Saver.SetLang("EN");
				Dict.RefreshDict();
				transform.parent.gameObject.SetActiveRecursively(false);
			}
		}
	}
}

[ExecuteInEditMode]
[RequireComponent (typeof (GUITexture))]
public class PlLangButton : MonoBehaviour
{

	void Start()
	{
		Rect r = GetComponent<GUITexture>().pixelInset;
		// Mirrors the English button one width right of centre: 400-50+100 = 450 in the same
		// example.
		r.x = Screen.width/2-r.width/2+r.width;
		r.y = Screen.height/2;
		GetComponent<GUITexture>().pixelInset = r;
	}
	
	void Update()
	{
	
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.touches[i].phase != TouchPhase.Began)
				continue;
			if(GetComponent<GUITexture>().HitTest(Input.touches[i].position + Saver.guiTransform))		
			{
				if(Saver.Instance) Saver.SetLang("PL");
				Dict.RefreshDict();
				transform.parent.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
