/*
 * Clears the current save slot and loads SlotsMenu through the same fade path as the other scene
 * buttons. Escape or pad cancel trigger it only while scene index 3 is loaded, and pad cancel is
 * ignored while any popup of the main pad list is open.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class BackToSlot : ContinousButton
{
	public GameObject loader;
	
    public override void onClick()
    {
		if(loader)loader.SetActiveRecursively(true);
		base.onClick();
		Saver.Instance.UnSetSlot();
		LevelToLoadContainer.instance.level = "SlotsMenu";
		StartCoroutine(MADwhiteFade.Instance.loadWithFadeIn());
    }
	
	public bool IsLevelMenu
	{
		get
		{
			return Application.loadedLevel == 3;
		}
	}

	public override void Update ()
	{
		if(IsLevelMenu)
		{
		    if(Input.GetKeyUp(KeyCode.Escape))
			{
				onClick();
			}
	        if(GamePadButtonsList.CancelButtonPressed() & !GamePadButtonsList.GetMainInstance.PoPUpActive())
			{
				onClick();
			}
		}
	}
}
