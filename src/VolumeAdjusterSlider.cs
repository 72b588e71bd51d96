/*
 * A scroll bar that stores FX or music volume in inverted form: pos 0, with the thumb at the top,
 * means loudest.
 */
using UnityEngine;

	public class VolumeAdjusterSlider : ScrollBar
	{
		AudioSource _audio;
		public float Volume
		{
			get {
				// Volume is 1 - pos capped at 0.9, so pos 0 gives 0.9 and pos 1 gives 0.
				return Mathf.Min(0.9f, 1.0f - pos);
			}
		}
		public MusicType musicType = MusicType.FX;
		
	  	protected override void Start()
		{
			if(musicType == MusicType.FX)
				pos = 1 - Saver.Instance.GetFX();
			if(musicType == MusicType.Music)
				pos = 1 - Saver.Instance.GetVolume();
			
			_audio = GameObject.Find("GUIAudioSource").GetComponent<AudioSource>();
			// pos is set before base.Start so the thumb is drawn at the saved level.
			base.Start();
		}
		
		public void SaveValue()
		{
			if(musicType == MusicType.FX)
				Saver.Instance.SetFX(1.0f - pos);
			if(musicType == MusicType.Music)
				Saver.Instance.SetVolume(1.0f - pos);
		}
		
		public override void onTouchUp ()
		{
			base.onTouchUp();
			if(musicType == MusicType.FX)
			{
				// On release, FX sliders play the GUI audio source once before saving.
				if(_audio)_audio.Play();
			}
				
			SaveValue();
		}
			
	}
