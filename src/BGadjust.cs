/*
 * Tints the background with one colour and two effect objects with another. Each frame, the
 * object's z position sets how far both colours blend from their out value toward their in value.
 */
using UnityEngine;

public class BGadjust : MonoBehaviour
{
	public GameObject background;
	public GameObject bgFX1;
	public GameObject bgFX2;
	
	public Color outColor;
	public Color inColor;
	public Color outFXColor;
	public Color inFXColor;	
	
	Material BG;
	Color currColor;
	Color currFXColor;
	float blendFactor;
	
	// Use this for initialization
	void Start()
	{	
		BG = background.GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update()
	{
		// At z = -10 the blend is 0, giving the out colours. At z = 190 it is 1, giving the in
		// colours. Color.Lerp clamps the blend outside that range.
		blendFactor = (transform.position.z+10)*0.005f;
		currColor = Color.Lerp(outColor, inColor, blendFactor);
		currFXColor = Color.Lerp(outFXColor, inFXColor, blendFactor);
		BG.SetColor("_Color", currColor);
		
		bgFX1.GetComponent<Renderer>().material.SetColor("_TintColor", currFXColor);
		bgFX2.GetComponent<Renderer>().material.SetColor("_TintColor", currFXColor);
	}
}
