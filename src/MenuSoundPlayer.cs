using UnityEngine;

// The level map's sounds, played on its AudioSource: select, unavailable, and deselect (which never cuts a sound in progress).
[RequireComponent(typeof(AudioSource))]
public class MenuSoundPlayer : MonoBehaviour {
	public AudioClip playClip;
	public AudioClip unavailableClip;
	public AudioClip fadeOutClip;

	public void Play() {
		PlayClip(playClip);
	}

	public void UnavailablePlay() {
		PlayClip(unavailableClip);
	}

	public void PlayFadeOut() {
		if (!GetComponent<AudioSource>().isPlaying)
			PlayClip(fadeOutClip);
	}

	void PlayClip(AudioClip clip) {
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clip;
		source.Play();
	}
}
