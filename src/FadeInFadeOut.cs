/*
 * Fades a child mesh's tint alpha between 0 and 0.5 over fadeTime seconds. The object is activated
 * before fading in and deactivated once it has fully faded out.
 */
using UnityEngine;

public class FadeInFadeOut : MonoBehaviour
{

	float transparency;
	bool fadingIn;
	bool fadingOut;
	public float fadeTime = 1; //seconds
	Material mat;
	
	// Use this for initialization
	void Awake ()
	{
		// Awake overrides any inspector value, so every fade lasts 0.2 seconds.
		fadeTime = 0.2f;
		
		transparency =0;
		mat = gameObject.GetComponentInChildren<MeshRenderer>().material;
	}
	
	public void FadeIn()
	{
		gameObject.SetActiveRecursively(true);
		fadingIn = true;
		fadingOut = false;
	}
	
	public void FadeOut()
	{
		// An inactive object gets no Update, so the request is dropped.
		if(!gameObject.active) return;
		fadingOut = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(fadingIn)
		{
			transparency+=Time.deltaTime;
			if(transparency>=fadeTime)
			{
				transparency = fadeTime;
				fadingIn = false;
			}
			
			Color col = mat.GetColor("_TintColor");
			// Halfway through a fade, transparency 0.1 of 0.2 gives alpha 0.25.
			col.a = 0.5f * (transparency/fadeTime);
			mat.SetColor("_TintColor",col);
		}
		else if(fadingOut)
		{
			transparency-=Time.deltaTime;
			if(transparency<=0)
			{
				transparency = 0;
				fadingOut = false;
				gameObject.SetActiveRecursively(false);
			}
			Color col = mat.GetColor("_TintColor");
			col.a = 0.5f * (transparency/fadeTime);
			mat.SetColor("_TintColor",col);
		}
	}
}
