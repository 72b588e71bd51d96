/*
 * Pad handlers for an entry in the pad list: focus sets a 1.3 selector scale, stick input moves
 * the selection, and a click does nothing.
 */
using UnityEngine;

public class BackLevelButton : MonoBehaviour
{
    public virtual void ButtonClickPad()
    {
    }
	
    public virtual void LostFocusPad()
    {
    }
	
    public virtual void OnFocusPad()
	{
		GamePadButtonsList.instance.selectionMult = 1.3f;
	}
	
    public virtual void AnalogPad(object p)
    {
		GamePadButtonsList.instance.AnalogMoved((Vector2)p);
    }
	
}
