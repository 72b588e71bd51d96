/*
 * Forwards hits on a child object to the SlotHexButton on its parent, found at Start.
 */
using UnityEngine;

public class SlotHexButton_child : MonoBehaviour {
	
	SlotHexButton parentHex;
	
	void Start () 
	{
		
		parentHex = gameObject.transform.parent.GetComponent<SlotHexButton>();
		
	}
	
	
	public void OnHit()
	{
		
		parentHex.OnHit();		
		
	}
}
