/*
 * Stores the current scene name in the static returnScene and then loads HELP_PREFAB; Start
 * disables the button when no help object is assigned.
 */
using UnityEngine;

public class HelpButton : ContinousButton
{
    public GameObject helpGui;
    public static string returnScene;
	
    public override void Start()
    {
        if (!helpGui)
            deactivate();
        base.Start();
    }

    public override void onClick()
    {
		base.onClick();
        returnScene = Application.loadedLevelName;
        Application.LoadLevel("HELP_PREFAB");
    }
}
