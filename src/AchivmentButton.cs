/*
 * Opens the Game Center achievements on click; each frame, Update enables the button only while
 * Game Center is available and the player is authenticated.
 */
using UnityEngine;

public class AchivmentButton : ContinousButton
{
    void Update()
    {
        if (!GameCenterBinding.isGameCenterAvailable() || !GameCenterBinding.isPlayerAuthenticated())
            deactivate();
        else
            activate();
           
    }
	
	public override void onClick ()
	{
		if(GameCenterBinding.isGameCenterAvailable() && GameCenterBinding.isPlayerAuthenticated())
			GameCenterBinding.showAchievements();
		
		base.onClick ();
	}
}
