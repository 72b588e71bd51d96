/*
 * Drives one row of the store display. Show fills the texts and reveals either the price with an
 * empty selection dot, or the unlocked label with no dots. Clear hides every part and resets the
 * id, price and selection. Toggle flips the selection by showing or hiding the full dot. Unlock
 * replays Show with the row's current values.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class StorePosition:MonoBehaviour
{
	public TextMesh Number;
	public TextMesh ProductName;
	public TextMesh Description;
	public TextMesh Price;
	public TextMesh Unlocked;

	public GameObject DotEmpty;
	public GameObject DotFull;
	
	public float floatPrice;
	public bool shown;
	public bool selected;
	public string id;
	
	public void Clear()
	{
		id = string.Empty;
		Number.GetComponent<Renderer>().enabled = false;
		ProductName.GetComponent<Renderer>().enabled = false;
		Description.GetComponent<Renderer>().enabled = false;
		Price.GetComponent<Renderer>().enabled = false;
		Unlocked.GetComponent<Renderer>().enabled = false;
		
		DotEmpty.SetActiveRecursively(false);
		DotFull.SetActiveRecursively(false);
		floatPrice = 0;
		selected = false;
	}

	public void  Show(string id, string n,string d,float  pr,string p,bool unlocked)
	{
		this.id = id;
		floatPrice = pr;
		ProductName.text = n;
		Description.text = d;
		Price.text = p;
		
		// Number's text is never set here, only revealed, so it keeps whatever text it already
		// held.
		Number.GetComponent<Renderer>().enabled = true;
		ProductName.GetComponent<Renderer>().enabled = true;
		Description.GetComponent<Renderer>().enabled = true;
		if(!unlocked)
		{
			Price.GetComponent<Renderer>().enabled = true;
			DotEmpty.SetActiveRecursively(true);
			// The full dot starts hidden, matching selected being reset below.
			DotFull.SetActiveRecursively(false);
		}
		else
		{
			// Neither dot is shown for an unlocked row, though Toggle can still activate the full
			// dot on it.
			Unlocked.GetComponent<Renderer>().enabled = true;
			DotEmpty.SetActiveRecursively(false);
			DotFull.SetActiveRecursively(false);
		}
		
		selected = false;
	}

	public void Toggle()
	{
		selected = !selected;
		DotFull.SetActiveRecursively(selected);
	}

	// A bought row shows the unlocked label instead of its price.
	public void Unlock()
	{
		Show(id, ProductName.text, Description.text, floatPrice, Price.text, true);
		// Show never hides the price renderer, so a row that was showing its price must have it
		// switched off here.
		Price.GetComponent<Renderer>().enabled = false;
	}
}
