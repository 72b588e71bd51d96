/*
 * Runs a one-shot GUITexture flash as three stages: fade in, hold, and fade out. Each stage's
 * progress rises from 0 to 1 at its own speed per second, then hands over to the next stage.
 * DoFlash starts a flash only when no stage is running. At the end the texture is hidden, and the
 * object is destroyed if autoDestruct is set.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class BigFlash : MonoBehaviour
{
	public bool autoStart;
	public bool autoDestruct;
	
	public float fadeInSpeed = 1f;
	public float fadedSpeed = 1f;
	public float fadeOutSpeed = 1f;
		
	bool fadeInB;
	bool fadedB;
	bool fadeOutB;
	
	float fadeIn;
	float faded;
	float fadeOut;
	
	GUITexture ourGuiTexture;

	// Use this for initialization
	void Start()
	{
		// Detaching the object and zeroing its position keep the flash's placement independent of
		// where it was spawned.
		transform.parent = null;
		transform.position = Vector3.zero;
		
		ourGuiTexture = GetComponent<GUITexture>();
		if(autoStart)DoFlash();
	}
	
	
	// Update is called once per frame
	void Update()
	{
		if(fadeInB)
		{
			fadeIn += fadeInSpeed*Time.deltaTime;
			if(fadeIn>=1) fadeIn = 1;
			Color col = ourGuiTexture.color;
			// Alpha peaks at 0.5, so the flash is never opaque. With fadeInSpeed 2, the fade-in
			// takes half a second.
			col.a = fadeIn*0.5f;
			ourGuiTexture.color = col;
			if(fadeIn>=1)
			{
				fadeIn = 0;
				fadeInB = false;
				fadedB = true;
			}
		}
		else if(fadedB)
		{
			faded += fadedSpeed*Time.deltaTime;
			if(faded>=1) faded = 1;
			Color col = ourGuiTexture.color;
			col.a = 1*0.5f;
			ourGuiTexture.color = col;
			if(faded>=1)
			{
				faded = 0;
				fadedB= false;
				fadeOutB = true;
			}
		}
		else if(fadeOutB)
		{
			fadeOut += fadeOutSpeed*Time.deltaTime;
			if(fadeOut>=1) fadeOut = 1;
			Color col = ourGuiTexture.color;
			col.a = (1-fadeOut)*0.5f;
			ourGuiTexture.color = col;
			if(fadeOut>=1)
			{
				fadeOut = 0;
				fadeOutB = false;
				ourGuiTexture.enabled = false;
				if(autoDestruct) Destroy(gameObject);
			}
		}
	}
	
	public void DoFlash()
	{
		bool fadeInC = fadeInB == false;
		bool fadedC = fadedB == false;
		bool fadeOutC = fadeOutB == false;	
		// A call made while a flash is running is ignored, not restarted.
		if(fadeInC && fadedC && fadeOutC){
			ourGuiTexture.enabled = true;
			fadeInB = true;
			fadeIn=0;
			faded=0;
			fadeOut=0;
		}
	}

}
