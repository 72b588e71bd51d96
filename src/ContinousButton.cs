/*
 * Base push button. While it is active, a press shows the pressed texture and plays the down
 * sound, a release restores the standard texture and plays the up sound, and a click is passed on
 * to HUDObject. deactivate shows the inactive texture if one is set and blocks all three; activate
 * restores the standard texture and the input. A pad click maps to click then release, and pad
 * focus sets the selector scale to 1.3.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ContinousButton : HUDObject
{
    public Texture standard;
    public Texture pressed;
    public Texture inactive;
    public AudioClip downSound;
    public AudioClip upSound;
    bool _isPressed;
    bool _isActive = true;
    AudioSource audioSource;

    public bool isActive { get { return _isActive; } }
    public bool isPressed { get { return _isPressed; } }

    public override void Start()
    {
        // Start must run before any press or release that has a sound set, because audioSource is
        // found here.
        audioSource = GameObject.Find("GUIAudioSource").GetComponent<AudioSource>();
    }

    public override void onTouchDown()
    {
        if (_isActive)
        {
            GetComponent<GUITexture>().texture = pressed;
            _isPressed = true;
            if (downSound)
            {
                audioSource.clip = downSound;
                audioSource.Play();
            }
        }
    }

    public override void onTouchUp()
    {
        if (_isActive)
        {
            GetComponent<GUITexture>().texture = standard;
            _isPressed = false;
            if (upSound)
            {
                audioSource.clip = upSound;
                audioSource.Play();
            }
        }
    }

    public override void onClick()
    {
        if (_isActive)
            base.onClick();
    }

    public void activate()
    {
        GetComponent<GUITexture>().texture = standard;
        _isActive = true;
    }

    public void deactivate()
    {
        // With no inactive texture set, the current texture stays.
        if (inactive!=null)
            GetComponent<GUITexture>().texture = inactive;
        _isActive = false;
    }
	
    public virtual void ButtonClickPad()
    {
        onClick();
        onTouchUp();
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
