/*
 * A large creature built from element Species. Start counts the non-null elements and makes itself
 * their parentSpecie. Update compares the live count each frame, triggering smoke and a speed
 * penalty after the first loss and when one element remains. It kills itself once none remain.
 */
using UnityEngine;

public class SpecieBIG : Specie {
	
	// BIG -> don't forget rigidbody
	public GameObject[] elements;
	int elementsLeft;
	int elementsAtBeginning;

	public SmokeFarter smokeFarter;
	
	public float smokeMaxSpeedMultiplier = 2.0f;
	public float smokeMaxSpeedDuration = 2.0f;
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start ();
		elementsLeft=0;
		foreach(GameObject o in elements)
		{
			if(o != null)
			{
				elementsLeft++;
				Specie elementSpecie = o.GetComponent<Specie>();
				if(elementSpecie==null)
				{
					elementSpecie = o.GetComponentInChildren<Specie>();
				}
				
				if(elementSpecie!=null)
				{
					elementSpecie.parentSpecie = this;
				}
			}
		}
		
		elementsAtBeginning = elementsLeft;
	}
	
	bool lastSubSpieceKilledByPlayer = false;
	public override void MarkPlayerKill ()
	{
		base.MarkPlayerKill ();
		
		// Runs from an element's Kill before that element is destroyed, so a count of 1 or less
		// means the player took the last one.
		lastSubSpieceKilledByPlayer = (CountElements()<=1);
	}
	
	protected int CountElements()
	{
		int ret = 0;
		foreach(GameObject o in elements)
		{
			if(o != null)
			{
				ret++;
			}
		}
		
		return ret;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
		
		int elementCount = CountElements();
		if(elementCount != elementsLeft)
		{
			elementsLeft = elementCount;
			if(smokeFarter != null)
			{
				// fart when:
				// * any of elements was destroyed
				// * only 1 element left
				if((elementsLeft == elementsAtBeginning-1) || (elementsLeft==1))
				{
					smokeFarter.Fart();
					smokePenalty = smokeMaxSpeedMultiplier;
					smokePenaltyValue = smokeMaxSpeedDuration;
				}
			}
		}
		
		if(elementsLeft == 0)
		{
			Kill(lastSubSpieceKilledByPlayer);
		}
	}
}
