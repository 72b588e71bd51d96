using UnityEngine;

public class SquidwormHead : MonoBehaviour {

	private BossDefeaterMenu bossDefeaterMenu = null;
	
	// Use this for initialization
	void Start () {
		bossDefeaterMenu = FindObjectOfType(typeof(BossDefeaterMenu)) as BossDefeaterMenu;
	}
	
	void OnDestroy()
	{
		// Only with a BossDefeaterMenu in the scene does losing the head count as beating the
		// boss; a head that goes with the scene as it unloads does not.
		if(bossDefeaterMenu && !Application.isLoadingLevel)
		{
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Squidworm);
			bossDefeaterMenu.DefeatBoss(2.0f);
		}
	}
}
