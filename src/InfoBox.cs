/*
 * Blinks an icon and text after SetInfo. Both alphas ping-pong between 0 and 1 until timeToLive
 * seconds pass, then drop 0.1 per frame until hidden. SetInfo does nothing in tutorials.
 */
using UnityEngine;

public class InfoBox : MonoBehaviour {
	public static InfoBox instance;
	
	private GUIText infoText;
	private GUITexture infoIco;
	
	private bool isVisible = false;
	private float countTime = 0;
	public float timeToLive = 10;
	
	void Start () {
		// The static instance is whichever InfoBox the scene search returns.
		instance = FindObjectOfType(typeof(InfoBox)) as InfoBox;
		infoIco = GetComponent<GUITexture>();
		infoText = GetComponent<GUIText>();
		Color _color = infoText.material.color;
		Color _color_i = infoIco.color;
		_color.a = _color_i.a = 0;
		infoIco.color = _color_i;
		infoText.material.color = _color;
	}
	
	void Update () {
		if(isVisible){
			Color _color = infoText.material.color;
			Color _color_i = infoIco.color;
			if(timeToLive>=countTime) {
				float val = Mathf.PingPong(Time.time, 1.0f);
				_color.a = val;
				_color_i.a = val;
				infoIco.color = _color_i;
				infoText.material.color = _color;
				countTime+=Time.deltaTime;
			}
			else {
				_color_i.a-=0.1f;
				_color.a-=0.1f;
				// Hiding resets countTime, so the next SetInfo blinks for a full timeToLive again.
				if(_color.a <= 0.1f){
					_color_i.a = 0;
					_color.a = 0;
					countTime = 0;
					isVisible = false;	
				}
				infoIco.color = _color_i;
				infoText.material.color = _color;	
			}
		}
	}
	
	public void SetInfo(string txt,Texture ico)	{
		if(LevelInformation.instance && LevelInformation.instance.tutorial)  //disables infobox in the tutorials
			return;
		if (ico!=null)
			infoIco.texture = ico;
		// A null or empty argument keeps the previous icon or text.
		if ((txt!=null) && (txt!=string.Empty))
			infoText.text = txt;
		isVisible = true;
	}
}
