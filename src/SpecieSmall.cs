/*
 * A Specie whose Kill first tells an attached HerdMember, then runs the base death handling.
 */
using UnityEngine;

public class SpecieSmall : Specie {

	private HerdMember hm;
	
	override protected void Start()
	{
		hm = GetComponent<HerdMember>();
		base.Start();
	}
	
	public override void Kill()
	{
		Kill(true);
	}
	
	public override void Kill(bool byPlayer)
	{
		// herd ai specie bahaviour
		if(hm)
		{
			hm.Kill();
		}
		
		// original behaviour
		base.Kill(byPlayer);
	}
}
