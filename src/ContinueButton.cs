/*
 * Resumes play: clears the pause flag, hides the level-cleared and competitive result menus, and
 * sets the continue flag when the competitive score counter is done. The cursor switches to the
 * hardware type over the button, and pad cancel also triggers it.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ContinueButton : ContinousButton
{
    public override void onClick()
    {
        base.onClick();
        GUIScript.instance.isPaused = false;
        LevelClearedMenuInstance.instance.SetActiveRecursively(false);
        CompetitiveResultMenuInstance.instance.SetActiveRecursively(false);
        if (CompetitiveScoreCounter.done)
            CompetitiveScoreCounter.continueComp = true;
    }

    public override void onEnter(Vector2 pos)
    {
        base.onEnter(pos);
		GfxCursor.Instance.SetCursor(GfxCursor.GfxCursorType.Hardware);
    }

    public override void OnLeave(Vector2 pos)
    {
        base.OnLeave(pos);
		GfxCursor.Instance.SetCursor(GfxCursor.GfxCursorType.Particle);
    }
	
    public override void Update()
    {
        base.Update();
        if (GamePadButtonsList.CancelButtonPressed())
        {
            onClick();
        }
    }
}
