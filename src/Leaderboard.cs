/*
 * Every frame, enables itself only while Game Center is available and the player is authenticated.
 * On click, it opens the all-time leaderboard after checking the same condition.
 */
using UnityEngine;

public class Leaderboard : ContinousButton
{
	void Update()
	{
		if(!GameCenterBinding.isGameCenterAvailable() || !GameCenterBinding.isPlayerAuthenticated())
		{
			deactivate();
		}
		else activate();
	}
	
	public override void onClick ()
	{
		if(GameCenterBinding.isGameCenterAvailable() && GameCenterBinding.isPlayerAuthenticated())
		{
			GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);	
		}
		
		base.onClick();
	}
}
