/*
 * Each click flips the screen between landscape left and landscape right; any other orientation
 * goes to landscape left.
 */
using UnityEngine;

public class ScreenRotationButton : CheckBoxButton {
	public override void onClick(){
		
		base.onClick();
		
		if(Screen.orientation==ScreenOrientation.LandscapeLeft)
			Screen.orientation = ScreenOrientation.LandscapeRight;
		else
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		
	}
}
