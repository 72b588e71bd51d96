/*
 * On enable, shows one controls sub-page chosen by the saved input mode: 2 gamepad, 1 gyroscopic,
 * otherwise touch on any platform other than PC and standalone on PC. Without a Saver or
 * PlatformChooser instance nothing changes, and the other sub-pages are never hidden here.
 */
using UnityEngine;

public class gameHelp_subPages_controls : MonoBehaviour {

	public GameObject subPage_gyroscopic;
	public GameObject subPage_touch;
	public GameObject subPage_standalone;
	public GameObject subPage_gamePad;

	 void OnEnable()
	 {
		if(Saver.Instance != null && PlatformChooser.instance != null){
			if(Saver.Instance.GetAccelerometer() == 2)
			{
				subPage_gamePad.SetActiveRecursively(true);
			}
			else if(Saver.Instance.GetAccelerometer() == 1)
	 		{
		     subPage_gyroscopic.SetActiveRecursively(true);
			}
			else
			{
		     if(PlatformChooser.instance.platform != Platform.PC)
		     {
		             subPage_touch.SetActiveRecursively(true);
		     }
		     else
		     {
		             subPage_standalone.SetActiveRecursively(true);
		     }
			}
		}
	 }
	
}
