using UnityEngine;

// The local achievements, spelt as the game reports them.
public enum AchievementID {
	_10Spices, _50Speces, _100Speces, ElementMaster, Stage1, Stage2, Stage3, StageMaster, Tutorial,
	Nebula, JellyFish, GlowingSquid, GlassSquid, Skeleton, Trucheon, Phantom, Anemone, Malaria, Fish, Bloodbelly,
	GiantOctury, Squidworm
}
