using UnityEngine;

/// <summary>
/// The bike's engine sound: it takes the saved effect volume and mute, and revs in a race while Go
/// (the button or the Up key) is held, in the menu while the garage bike is started.
/// </summary>
public class SoundController : MonoBehaviour {

	void Awake()
	{
		SND();
		EventAgregator.OnAudioButton += SND;
	}

	void OnDestroy()
	{
		EventAgregator.OnAudioButton -= SND;
	}

	void Update()
	{
		GetComponent <AudioSource> ().pitch = (Application.loadedLevelName == "menu"
			? MenuButClick.bikeGo == 1 : GameButClick.go || Input.GetKey ("up")) ? 2f : 1f;
	}

	public void SND()
	{
		GetComponent <AudioSource> ().volume = PlayerPrefs.GetFloat("soundVolume", 0.5f);
		GetComponent <AudioSource> ().mute = PlayerPrefs.GetInt("soundMute", 0) == 1 ? true : false;
	}
}
