/*
 * Each frame, writes the red, green and blue counts over their totals, such as "3/10", showing
 * negative counts as 0.
 */
using UnityEngine;

public class ShowCountOnPause : MonoBehaviour
{
	public TextMesh Red;
	public TextMesh Blue;
	public TextMesh Green;

	LevelSpecieCounter lsp;

	void Start()
	{
		lsp = LevelSpecieCounter.instance;
	}

	void Update()
	{
		Red.text = (lsp.red > 0			 ? lsp.red   : 0) + @"/" + lsp.all_red;
		Green.text = (lsp.green > 0    ? lsp.green : 0) + @"/" + lsp.all_green;
		Blue.text = (lsp.blue > 0	    ? lsp.blue  : 0) + @"/" + lsp.all_blue;
	}
}
