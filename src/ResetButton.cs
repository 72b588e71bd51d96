/*
 * On click, resets Head's data and the character, then loads the LOADER scene with MainMenu queued
 * as the level that follows it.
 */
using UnityEngine;

[RequireComponent (typeof (GUITexture))]
public class ResetButton : ContinousButton
{
	public override void Start ()
	{
		base.Start();
	}
	
	public override void onClick ()
	{		
		Head.instance.ResetData();
		Character.instance.Reset();
		
		LevelToLoadContainer.instance.level = "MainMenu";
		Application.LoadLevel("LOADER");
	}
}
