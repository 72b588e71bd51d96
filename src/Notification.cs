/*
 * Queues notifications and plays them one at a time. Each one fades in over half a second, holds
 * for its duration, fades out and is removed. Items with a second part use the big panel and the
 * rest use the small one. Text alpha is twice the background alpha, so text reaches full opacity
 * while the backgrounds reach half. Requests made in tutorials or during the component's first ten
 * frames are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class Notification : MonoBehaviour
{
	public GUITexture bigBackground;
	public GUIText bigText;
	public GUIText bigRest;
	public GUITexture smallBackground;
	public GUIText smallText;
	
	private static Notification _instance = null;
	public static Notification instance { get { return _instance; } }
	
	private struct NotificationItem
	{
		public string message;
		public string rest;
		public float duration;
		public bool big;
	}
	private List<NotificationItem> queue = new List<NotificationItem>();
	
	private float alpha;
	/// <summary>
	/// Phase marker: 0 means fading in, a value equal to persistTarget means fading out, and
	/// anything between means holding.
	/// </summary>
	private float persist;
	private float persistTarget;
	private bool showBig;
	
	private const int NOTIFICATION_WAIT_TIME = 10;
	private int updateCounts; //Don't show notifications on first frames
	
	// Use this for initialization
	void Awake()
	{
		_instance = this;
	}
	
	void Start ()
	{
		alpha = 0;
		persist = 0;
		persistTarget = 0;
		
		UpdateAlpha();
	}
	
	public void NewNotification(string message, float duration)
	{
		if (LevelInformation.instance && LevelInformation.instance.tutorial)  //disable in tutorials
			return;
		
		if (updateCounts < NOTIFICATION_WAIT_TIME)
			return;
		
		NotificationItem notification;
		notification.message = message;
		notification.rest = string.Empty;
		notification.duration = duration;
		notification.big = false;
		queue.Add(notification);
	}

	public void NewNotification(string message, string rest, float duration)
	{
		if (LevelInformation.instance && LevelInformation.instance.tutorial)  //disable in tutorials
			return;

		if (updateCounts < NOTIFICATION_WAIT_TIME)
			return;

		NotificationItem notification;
		notification.message = message;
		notification.rest = rest;
		notification.duration = duration;
		notification.big = true;
		queue.Add(notification);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (updateCounts < NOTIFICATION_WAIT_TIME)
			updateCounts++;
		
		if (queue.Count > 0)
		{
			if (persist == 0)
			{
				alpha += Time.deltaTime;
				if (alpha > 0.5f)
				{
					alpha = 0.5f;
					// Starting persist at 0.01 rather than 0 leaves the fade-in phase.
					persist = 0.01f;
				}
				persistTarget = queue[0].duration;
				if (showBig)
					bigText.text = queue[0].message;
				else
					smallText.text = queue[0].message;
				bigRest.text = queue[0].rest;
				showBig = queue[0].big;
			}
			else if (persist == persistTarget)
			{
				alpha -= Time.deltaTime;
				if (alpha <= 0)
				{
					alpha = 0;
					persist = 0;
					persistTarget = 0;
					// The item is removed only after its fade-out ends, so the next one starts
					// from alpha 0.
					queue.RemoveAt(0);
				}
			}
			else
			{
				alpha = 0.5f;
				
				persist += Time.deltaTime;
				// The clamp makes persist equal persistTarget exactly, which the equality test
				// above needs to start the fade-out.
				if (persist >= persistTarget)
					persist = persistTarget;
			}
		}
		else
		{
			alpha = 0;
			persist = 0;
		}
		
		UpdateAlpha();
		
		if (showBig)
		{
			bigBackground.enabled = true;
			bigText.enabled = true;
			smallBackground.enabled = false;
			smallText.enabled = false;
		}
		else
		{
			bigBackground.enabled = false;
			bigText.enabled = false;
			smallBackground.enabled = true;
			smallText.enabled = true;
		}
	}
	
	/// <summary>
	/// Hides the current item but leaves it queued, so the next Update fades it in again from zero.
	/// </summary>
	public void ClearNotification()
	{
		alpha = 0;
		persist = 0;
		UpdateAlpha();
	}
	
	private void UpdateAlpha()
	{		
		Color c = bigBackground.color;
		c.a = alpha;
		bigBackground.color = c;
		smallBackground.color = c;
		
		c = bigText.material.color;
		c.a = alpha*2f;
		bigText.material.color = c;
		smallText.material.color = c;
		
		c = bigRest.material.color;
		c.a = alpha*2f;
		bigRest.material.color = c;
	}
}
