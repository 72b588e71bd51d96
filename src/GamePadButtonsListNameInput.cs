/*
 * Pad list for name entry that swaps the selector texture: a circle over entries that have a
 * GUITexture, a bar over those that do not, and the circle again whenever the list is enabled.
 */
using UnityEngine;

public class GamePadButtonsListNameInput : GamePadButtonsList
{
	public Texture2D circle;
	public Texture2D bar;

    protected override void OnFocus()
    {
        if (GetCurrentButton.GetComponent<GUITexture>() != null)
        {
            selector.GetComponent<GUITexture>().texture = circle;
        }
        else
        {
            selector.GetComponent<GUITexture>().texture = bar;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        selector.GetComponent<GUITexture>().texture = circle;
    }
}
