/*
 * Colours big balls by one-based number, each ball owning two consecutive child renderers: ball 3
 * uses renderers 4 and 5.
 */
using UnityEngine;

public class BigGene : MonoBehaviour
{

	MeshRenderer [] renderers;
	
	public void SetBigBallColor(int numer, Color color)
	{
		if(renderers == null)
		{
			renderers = GetComponentsInChildren<MeshRenderer>();
		}
		
		numer--;
		numer*=2;
		
		renderers[numer].material.SetColor("_Color", color);
		renderers[numer+1].material.SetColor("_Color", color);
	}
}
