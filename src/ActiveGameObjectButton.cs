/*
 * Check box that shows or hides a target object to match its state. While the box is on, vertical
 * stick input moves a VolumeAdjusterSlider on that object instead of the pad selection.
 */
using UnityEngine;
 
public class ActiveGameObjectButton : CheckBoxButton
{
    public GameObject gameObjectToActivate;
    public bool showOnStart;
    protected VolumeAdjusterSlider slider;

    public override void Start()
    {
        gameObjectToActivate.SetActiveRecursively(showOnStart);
        state = showOnStart;
        base.Start();
        slider = gameObjectToActivate.GetComponent<VolumeAdjusterSlider>();
    }
    public override void onClick()
    {
        base.onClick();
        gameObjectToActivate.SetActiveRecursively(state);
    }
	
    public override void AnalogPad(object p)
    {
		if(!state)
		{
            base.AnalogPad(p);
		}
		else
		{
			Vector2 v = (Vector2)p;
			// With the stick pushed fully up (1.0), the slider position drops by 0.05 each frame.
			slider.onMovePad(slider.GetPos - v.y*0.05f);
		}
    }
	
    public override void LostFocusPad()
    {
		if(gameObjectToActivate.activeInHierarchy)
		{ 
			// Leaving focus while the target is shown toggles the box off, which hides the target.
			onClick();
		}
	}
}
