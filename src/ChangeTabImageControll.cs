/*
 * Each time it is enabled, sets the linked tab's image to the accelerometer texture when the saved
 * control setting equals 1, and to the finger texture otherwise.
 */
using UnityEngine;

public class ChangeTabImageControll : MonoBehaviour {

	public TabButton tabButton;
	
	public Texture2D acc;
	public Texture2D finger;	
	
	void OnEnable () {
		
		if(Saver.Instance.GetAccelerometer() == 1)
		{
			tabButton.image = acc;
			tabButton.texture.texture = acc;
		}
		else
		{
			tabButton.image = finger;
			tabButton.texture.texture = finger;
		}
		
	}
}
