/*
 * Two-state toggle drawn from two texture sets: the set ending in 1 is used while state is false,
 * and the set ending in 2 while it is true. A press shows the pressed texture of the current
 * state, the click flips state, and the release draws the standard texture of the new state. Calls
 * therefore need the order press, click, release. Pad handlers reuse the click and the release.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class CheckBoxButton : HUDObject
{
    public Texture standard1;
    public Texture pressed1;
    public Texture inactive1;
    public Texture standard2;
    public Texture pressed2;
    public Texture inactive2;
    public bool state;
    public AudioClip downSound;
    public AudioClip upSound;
	AudioSource audioSource;
	
	public override void Start()
	{
		// Sounds need a scene object named GUIAudioSource that has an AudioSource.
		audioSource = GameObject.Find("GUIAudioSource").GetComponent<AudioSource>();
	}
	
    public override void onTouchDown()
    {
        if (!state)
            GetComponent<GUITexture>().texture = pressed1;
        else
            GetComponent<GUITexture>().texture = pressed2;
        if (downSound)
        {
            audioSource.clip = downSound;
            audioSource.Play();
        }
    }

    public override void onClick()
    {
        state = !state;
    }

    public override void onTouchUp()
    {
        if (!state)
            GetComponent<GUITexture>().texture = standard1;
        else
            GetComponent<GUITexture>().texture = standard2;
        if (upSound && audioSource!=null && upSound!=null)
        {
            audioSource.clip = upSound;
            audioSource.Play();
        }
    }

    public override void onMove(Vector2 p)
    {
        // While dragging, the pressed texture shows only while the point, offset by
        // Saver.guiTransform, hits this texture, so sliding off restores the standard look of the
        // current state.
        if (!state)
            if (GetComponent<GUITexture>().HitTest(p + Saver.guiTransform))
                GetComponent<GUITexture>().texture = pressed1;
            else
                GetComponent<GUITexture>().texture = standard1;
        else
        if (GetComponent<GUITexture>().HitTest(p + Saver.guiTransform))
            GetComponent<GUITexture>().texture = pressed2;
        else
            GetComponent<GUITexture>().texture = standard2;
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
