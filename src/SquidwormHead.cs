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
		// boss.
		if(bossDefeaterMenu)
		{
			AchievementsForGC.instance.reportLocalAchive (AchievementID.Squidworm);
			bossDefeaterMenu.DefeatBoss(2.0f);
		}
	}
}
