/*
 * Sets this AudioSource to 0.3× the saved sound volume and the sound mute flag at Awake and on
 * every OnAudioButton event.
 */
using UnityEngine;

public class SoundCrowdLoop : MonoBehaviour {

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
		GetComponent <AudioSource> ().volume = 0.3f *  PlayerPrefs.GetFloat("soundVolume", 0.5f);
		GetComponent <AudioSource> ().mute = PlayerPrefs.GetInt("soundMute", 0) == 1 ? true : false;
	}
	
}
