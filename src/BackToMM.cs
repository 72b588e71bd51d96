/*
 * Returns to the MainMenu scene: shows the optional loader, stores the target in
 * LevelToLoadContainer and starts the fade coroutine; pad cancel does the same.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class BackToMM : ContinousButton
{
	public GameObject loader;
	
    public override void onClick()
    {
		if(loader)loader.SetActiveRecursively(true);
		base.onClick();
		LevelToLoadContainer.instance.level = "MainMenu";
		StartCoroutine(MADwhiteFade.Instance.loadWithFadeIn());
    }
	
    public override void Update()
    {
		Debug.Log("FDSFDSFDS");
        if(GamePadButtonsList.CancelButtonPressed())
		{
			onClick();
		}
    }
}
