/*
 * Quits exactly as QuitButton does, as a separate type that adds nothing.
 */
using UnityEngine;


[RequireComponent (typeof (GUITexture))]
public class QuitButtonPad : QuitButton {
	
}
