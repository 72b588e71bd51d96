/*
 * Each frame, shows this GUITexture only while the slot menu's check value is nonzero;
 * SlotHexButton sets it to 1 while a filled slot is selected.
 */
using UnityEngine;

public class MADhackTruchOff : MonoBehaviour {
	
	GUITexture texture;
	
	void Start()
	{
		
		texture = GetComponent<GUITexture>();
		
		
	}
	
	void Update()
	{
		
		if(GUIScriptSlots.instance.check == 0)
		{
			
			
			texture.enabled = false;
		}
		else
		{
			texture.enabled = true;
		}
		
	
		
		
		
	}
	
	
}
