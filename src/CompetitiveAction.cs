/*
 * Check box for competitive mode whose state is mirrored into the static competitiveMode flag and
 * saved through Saver on every toggle. Start reads the saved value and, when it is true, runs one
 * press, click and release to turn the box and its target on. ForceYes and ForceNo toggle it only
 * when the flag differs from the wanted value.
 */
using UnityEngine;

public class CompetitiveAction : ActiveGameObjectButton
{
    public static bool competitiveMode = true;
	public static CompetitiveAction instance;
	
	void Awake()
	{
		instance = this;
	}

    public override void Start()
    {
		base.Start();
        competitiveMode = Saver.Instance.GetCompetitiveMode();
        if (competitiveMode)
        {
            onTouchDown();
            onClick();
            onTouchUp();
        }
    }

    public override void onClick()
    {
		base.onClick();
        competitiveMode = state;
        Saver.Instance.SetCompetitiveMode(competitiveMode);
    }
	
	public void ForceYes()
	{
		if(competitiveMode == false)
		{
			competitiveMode = true;
			onTouchDown();
			onClick();
			onTouchUp();
		}
	}
	
	public void ForceNo()
	{
		if(competitiveMode)
		{
			competitiveMode = false;
			onTouchDown();
			onClick();
			onTouchUp();
		}
	}
	
    /// <summary>
    /// The empty override keeps loss of focus from turning the box off.
    /// </summary>
    public override void LostFocusPad()
    {
    }
    public override void AnalogPad(object p)
    {
        GamePadButtonsList.instance.AnalogMoved((Vector2)p);
    }
}
