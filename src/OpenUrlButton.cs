using UnityEngine;
using System.Collections;

public class OpenUrlButton : ContinousButton
{
	public string url = "www.google.pl";
	
	public override void onClick ()
	{
		base.onClick();
		
		StartCoroutine(openWWW());
	}
	
	IEnumerator openWWW()
	{
		
		
				
		Saver.Instance.OpenURL("http://"+url);
		
				yield return null; 
	}
}
