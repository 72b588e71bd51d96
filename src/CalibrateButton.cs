/*
 * Recalibrates the accelerometer axis through GUIScript on click. At Start it presses itself once
 * when the mode is 1, reading the mode from GUIScript in the pause menu and from Saver otherwise.
 */
using UnityEngine;

public class CalibrateButton : ContinousButton
{
    byte accel;
    public bool inPauseMenu;

    public override void Start()
    {
        base.Start();
        accel = Saver.Instance.GetAccelerometer();
        if (inPauseMenu)
            accel = GUIScript.instance.accel;
        if (accel == 1)
        {
            onTouchDown();
            onClick();
            onTouchUp();
        }
    }

    public override void onClick()
    {
        base.onClick();
        GUIScript.instance.FixAccelAxis();
    }
}
