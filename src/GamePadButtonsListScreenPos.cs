using UnityEngine;

// GamePadButtonsList, second part: where a focusable item stands on the screen, in pixels.
public partial class GamePadButtonsList {
	// Centre and size of the GUITexture's screen rectangle or of a text field's GUI rectangle (y from the top);
	// any other item is a world object of a fixed size.
	void ButtonScreenPos(MonoBehaviour button, GUITexture texture, out Vector2 position, out Vector2 size) {
		if (button is TextField) {
			Rect field = ((TextField)button).rect;
			size = new Vector2(field.width, field.height);
			position = new Vector2(field.x + field.width / 2f, Screen.height - field.y - field.height / 2f);
			return;
		}
		if (texture == null) {
			position = Camera.main.WorldToScreenPoint(button.transform.position);
			size = new Vector2(64f, 64f);
			return;
		}
		Rect inset = texture.pixelInset;
		Vector3 anchor = texture.transform.position;
		size = new Vector2(inset.width, inset.height);
		position = new Vector2(anchor.x * Screen.width + inset.x + inset.width / 2f, anchor.y * Screen.height + inset.y + inset.height / 2f);
	}
}
