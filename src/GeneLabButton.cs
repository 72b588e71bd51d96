/*
 * Loads the GeneLab scene through the same loader and fade path as the other scene buttons, and
 * enlarges the pad selector to 1.5 while the button is focused.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class GeneLabButton : ContinousButton
{	
	public GameObject loader;
	
    public override void onClick()
    {
		if(loader)loader.SetActiveRecursively(true);
		base.onClick();
		LevelToLoadContainer.instance.level = "GeneLab";
		StartCoroutine(MADwhiteFade.Instance.loadWithFadeIn());
    }
	
    public override void OnFocusPad()
	{
		GamePadButtonsList.instance.selectionMult = 1.5f;
	}
}
