/*
 * Moves a selector over a list of GUI behaviours with a gamepad. StartUp and FindClosestButton
 * choose the focused entry, send it OnFocusPad and fit the selector around it. Each frame, Update
 * forwards the stick as AnalogPad and the accept press as ButtonClickPad by SendMessage, and the
 * receiving buttons call back into AnalogMoved to move focus. All of this runs only in control
 * mode 2, and the selector is hidden while any listed popup is open.
 */
using UnityEngine;
using System.Collections;

public partial class GamePadButtonsList : MonoBehaviour
{
	public MonoBehaviour[] buttons;
	public GameObject[] PopUps;
	public Transform selector;
	int bIdx = 0;
	public static GamePadButtonsList instance;
	/// <summary>
	/// Set by the first list to run Start and left untouched by OnDestroy, whereas instance follows
	/// the list that was last started or enabled.
	/// </summary>
	static GamePadButtonsList first_instance;
	[System.NonSerialized]
	public float selectionMult;
	public float selectionMultDefault = 1f;
	
	/// <summary>
	/// True during the 0.2 second pause after a focus move, so a held stick moves at most one step
	/// per pause.
	/// </summary>
	bool wait = false;
	
	public static GamePadButtonsList GetMainInstance
	{
		get
		{
			return first_instance;
		}
	}
	
	public MonoBehaviour GetCurrentButton
	{
		get
		{
			return buttons[bIdx];
		}
	}

	protected virtual void Start()
    {
		if(first_instance == null) first_instance = this;
        instance = this;
		selector.localScale = Vector3.zero;
        StartUp(0);
    }

	void OnDestroy()
	{
		if(instance == this)
            instance = null;
	}

    protected virtual void OnEnable()
    {
        instance = this;
        StartUp(0);
    }
	
	float selMult
	{
		get
		{
			return selectionMult * selectionMultDefault;
		}
	}
	
	public void StartUp(int i)
	{
		if(i>-1)
			bIdx = i;
		GUITexture g = buttons[bIdx].GetComponent<GUITexture>();
		Vector2 p = Vector2.zero;
		Vector2 size = Vector2.zero;
		ButtonScreenPos(buttons[bIdx],g,out p,out size);
        // OnFocusPad is sent before the inset is computed so that selMult already holds the new
        // button's multiplier. Example: a 100 by 40 button with multiplier 1.3 and default 1 gets
        // a 130 by 52 rectangle starting 65 left of and 26 below its position.
        buttons[bIdx].SendMessage("OnFocusPad");
		selector.GetComponent<GUITexture>().pixelInset = new Rect(p.x - size.x*selMult/2f,p.y - size.y*selMult/2f,size.x*selMult, size.y*selMult);
		wait = false;
        CheckIsActive();
	}

    public void CheckIsActive()
    {
        if (Saver.Instance.accelerometer == 2)
        {
            pause = false;
            selector.gameObject.SetActive(true);
        }
        else
        {
            pause = true;
            selector.gameObject.SetActive(false);
        }
    }
	
	IEnumerator waitsome()
	{
		wait = true;
		// WaitForSeconds counts scaled time, so at time scale 0 it would never end; the delay is
		// skipped there and wait clears at once.
		if(Time.timeScale > 0f) yield return new WaitForSeconds(0.2f);
		wait = false;
	}
	
	void FindClosestButton(float x,float y)
	{
		if(wait) return;
 		Vector2 p = Vector2.zero;
		Vector2 size = Vector2.zero;
		ButtonScreenPos(buttons[bIdx],buttons[bIdx].GetComponent<GUITexture>(),out p, out size);
		
		
		GUITexture g;
		
		MonoBehaviour b = null;
		float d = float.PositiveInfinity;
		Vector2 to = Vector2.zero;
		Vector2 si = Vector2.zero;
		int n = -1;
		
		for(int i = 0;i<buttons.Length;i++)
		{
			if(buttons[i] != null)
			{
				g = buttons[i].GetComponent<GUITexture>();
				// Since & binds tighter than |, an entry without a GUITexture counts when its
				// object is active, and an entry with one counts when that texture is enabled.
				if(g == null & buttons[i].gameObject.activeInHierarchy | (g!=null && g.enabled))
				{
					Vector2 posp = Vector2.zero;
					Vector2 sizep = Vector2.zero;
					ButtonScreenPos(buttons[i],g,out posp,out sizep);
					// Only entries within 50 degrees of the stick direction, measured from the
					// current button, qualify, and the nearest of them wins.
					if(Vector2.Angle(new Vector2(x,y),posp-p) < 50f)
					{
						float dt = Vector2.Distance(p,posp);
						if(dt < d)
						{
							d = dt;
							to = posp;
							si = sizep;
							n = i;
						}
					}
				}
			}
		}

		if(n == -1)
			return;
		bIdx = n; 
        buttons[bIdx].SendMessage("OnFocusPad");
        OnFocus();
		selector.GetComponent<GUITexture>().pixelInset = new Rect(to.x - si.x*selMult/2f,to.y - si.y*selMult/2f,si.x*selMult, si.y*selMult);
		StartCoroutine("waitsome");
	}

    protected virtual void OnFocus()
    {
    }
	
	public void AnalogMoved(Vector2 dir)
	{
		if(Mathf.Abs(dir.x) > 0.3f | Mathf.Abs(dir.y) > 0.3f)
		{
			FindClosestButton(dir.x,dir.y);
		}
	}
    bool pause = false;
	void Update()
	{
        if (pause)
            return;
        // popuplast holds the previous frame's popup state, so the selector is hidden once when a
        // popup opens and refocused once when all popups close.
        bool b = PoPUpActive();
		if(b)
		{
		    if(b != popuplast)
		    {
			    selector.gameObject.SetActive(false);
			    popuplast = b;
		    }
			return;
		}
		if(b != popuplast)
		{	
			StartUp(-1);
            selector.gameObject.SetActive(true);
			popuplast = b;
			// Takes the shared instance back when the list holding it is gone or inactive.
			if(instance == null || !instance.gameObject.activeInHierarchy)
				instance = this;
		}
		
		// In mode 2 the stick is sent every frame, and the receiver's AnalogMoved applies the dead zone.
		if(IsPadMode())
		{
			buttons[bIdx].SendMessage("AnalogPad",new Vector2(Input.GetAxis("PadHorizontal"),Input.GetAxis("PadVertical")));
		}
		
		if(AcceptButtonPressed())
		{
			buttons[bIdx].SendMessage("ButtonClickPad");
		}
	}
	
	bool popuplast = false;
	
	public bool PoPUpActive()
	{
		bool p = false;
		for(int i = 0;i<PopUps.Length;i++)
		{
			if(PopUps[i].activeInHierarchy)
			{
				p = true;
				break;
			}
		}
		return p;
	}
	
	/// <summary>
	/// True in control mode 2, the pad.
	/// </summary>
	public static bool IsPadMode()
	{
		if(Saver.Instance.accelerometer == 2)
			return true;
		return false;
	}
	
	public static bool AcceptButtonPressed()
	{
		if(Input.GetButtonDown("PadAccept") & Saver.Instance.accelerometer == 2)
			return true;
		return false;
	}
	
	public static bool CancelButtonPressed()
	{
		if(Input.GetButtonDown("PadCancel")  & Saver.Instance.accelerometer == 2)
			return true;
		return false;
	}
	
	public static bool StartButtonPressed()
	{
		if(Input.GetButtonDown("PadStart")  & Saver.Instance.accelerometer == 2)
			return true;
		return false;
	}
}
