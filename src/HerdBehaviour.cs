/*
 * Wraps a list of HerdMember entries; Add keeps duplicates and Remove drops only the first match.
 */
using UnityEngine;
using System.Collections.Generic;

public class HerdBehaviour : MonoBehaviour {
	[HideInInspector]
	public List<HerdMember> animals = new List<HerdMember>();
	
	public void Add(HerdMember specie)
	{
		animals.Add(specie);
	}
	
	public void Remove(HerdMember specie)
	{
		animals.Remove(specie);
	}
}
