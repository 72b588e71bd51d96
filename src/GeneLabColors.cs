/*
 * Reads the saved gene string and colours one child renderer per letter. 'r', 'g' and 'b' map to
 * red, green and blue, and any other letter to yellow. After every five letters, the matching big
 * ball takes that group's majority colour.
 */
using UnityEngine;

public class GeneLabColors : MonoBehaviour
{
	public BigGene bg;
	public MeshRenderer [] renderers;
	
	public Color green = Color.green;
	public Color red = Color.red;
	public Color blue = Color.blue;


	void Start()
	{
		var saver = Saver.Instance;
		var gene = saver.GetGene();
		int r=0;
		int b=0;
		int g=0;
	   
		renderers =  GetComponentsInChildren<MeshRenderer>();
		// Caps the display at 100 letters, so big ball numbers run from 1 to 20.
		var shownCount = gene.Length>100? 100 : gene.Length;
		for(var i =0;i<shownCount;i++) 
		{
			switch(gene[i])
			{
			case 'r':
				renderers[i].material.SetColor("_Color", red);
				r++;
				break;
			case 'g':
				renderers[i].material.SetColor("_Color", green);
				g++;
				break;
			case 'b':
				renderers[i].material.SetColor("_Color",blue );
				b++;
				break;
			default:
				renderers[i].material.SetColor("_Color",Color.yellow );
				break;
			}
			// After the fifth letter of each group its big ball takes the group's majority colour.
			if((i+1)%5 == 0)
			{
				// A group with no single largest count falls through to blue. For example, two
				// red, two green and one blue give blue.
				if(r>b && r>g)
					bg.SetBigBallColor((i+1)/5, red);
				
				else if(g>b && g>r)
					bg.SetBigBallColor((i+1)/5, green);
				
				else if(b>r && b>g)
					
					bg.SetBigBallColor((i+1)/5, blue);
				
				else 
					bg.SetBigBallColor((i+1)/5, blue);
				
				// Counts reset so each group of five is judged on its own.
				r=0;b=0;g=0;
			}
		}
	}
}
