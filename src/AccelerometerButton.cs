/*
 * Cycles the control mode shown on a GUI texture. Each click steps the index through standard,
 * skipping null slots and wrapping to 0, and stores it through Saver; in the pause menu it also
 * stores it in GUIScript. Start reads the mode from GUIScript in the pause menu and from Saver
 * elsewhere. The calibrate button is shown only while the mode is 1. The gamepad list is rechecked
 * after each change because whether its selector shows depends on the mode.
 */
using UnityEngine;

public class AccelerometerButton : HUDObject
{
    byte accel;
    public Texture[] standard;
    public bool inPauseMenu;
    public CalibrateButton cb;
    public AudioClip upSound;
    AudioSource audioSource;
    Texture joystick;

    public override void Start()
    {
        audioSource = GameObject.Find("GUIAudioSource").GetComponent<AudioSource>();
        if (inPauseMenu)
            accel = GUIScript.instance.accel;
        else
            accel = Saver.Instance.GetAccelerometer();
        GetComponent<GUITexture>().texture = standard[accel];
        ToggleCalibrateButton();
    }

    public override void onClick()
    {   
 		Debug.Log("1");
        do {
            // Example with four slots where slot 3 is null: from 2 the loop steps to 3, finds null
            // and loops again, and since 3 is Length-1 it wraps to 0.
            if(accel >= standard.Length-1) accel = 0; else accel++;
        } while (standard[accel] == null );
		
 		Debug.Log("2");
        Saver.Instance.SetAccelerometer(accel);

        if (inPauseMenu)
            GUIScript.instance.accel = accel;
		ToggleCalibrateButton();
        if(GamePadButtonsList.instance!=null)
            GamePadButtonsList.instance.CheckIsActive();
    }

    public override void onTouchUp()
    {
        GetComponent<GUITexture>().texture = standard[accel];
        if (upSound && audioSource!=null && upSound!=null)
        {
            audioSource.clip = upSound;
            audioSource.Play();
        }
    }

    public override void Update()
    {
        base.Update();
    }
	
    public void ButtonClickPad()
    {
        onClick();
        onTouchUp();
    }
	
    public void LostFocusPad()
    {
    }
	
	public void OnFocusPad()
	{
		GamePadButtonsList.instance.selectionMult = 1.3f;
	}
	
    public void AnalogPad(object p)
    {
		GamePadButtonsList.instance.AnalogMoved((Vector2)p);
    }

    public void OnEnable()
    {
        ToggleCalibrateButton();
    }

    void ToggleCalibrateButton()
    {
        if (cb && accel == 1)
            cb.gameObject.SetActiveRecursively(true);
        else if (cb && accel!=1)
            cb.gameObject.SetActiveRecursively(false);
    }
}
