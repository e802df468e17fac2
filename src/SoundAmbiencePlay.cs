/*
 * Applies the saved music volume and mute flag to this object's AudioSource at Awake and on every
 * EventAgregator.OnAudioButton event.
 */
using UnityEngine;

public class SoundAmbiencePlay : MonoBehaviour {

	void Awake()
	{
		newsound();
		EventAgregator.OnAudioButton += newsound;
	}

	void OnDestroy()
	{
		EventAgregator.OnAudioButton -= newsound;
	}
	void newsound()
	{
		GetComponent <AudioSource> ().volume = PlayerPrefs.GetFloat("musicVolume", 0.5f);
		GetComponent <AudioSource> ().mute = PlayerPrefs.GetInt("musicMute", 0) == 1 ? true : false;
	}

}
