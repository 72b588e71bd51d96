/*
 * One of three linked tabs. Clicking a tab turns the other two off and shows this tab's image on
 * the shared texture. Update shows standard2 while the tab is on and standard1 while it is off.
 */
using UnityEngine;

public class TabButton : CheckBoxButton {
	public Texture2D image;
	public GUITexture texture;
	public TabButton tb1, tb2;
	
	public override void onClick(){
		base.onClick();
		
		if(state){			
			if(tb1.state){
				tb1.state = false;
			}
			if(tb2.state){
				tb2.state = false;
			}
			texture.texture = image;
		}
		// Forces the state on even if the base click toggled it off, so clicking an active tab
		// leaves it on.
		state = true;
	}
	
	void Update(){
		if(!state){
			GetComponent<GUITexture>().texture = standard1;
		}
		if(state){
			GetComponent<GUITexture>().texture = standard2;	
		}
	}
}
