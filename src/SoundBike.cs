/*
 * Plays one of three tire clips on this object's AudioSource, reached through the static instance
 * set in Awake. Saved sound volume and mute are cached in Start, refreshed on each OnAudioButton
 * event, and applied on every play call.
 */
using UnityEngine;

public class SoundBike : MonoBehaviour {


	public static SoundBike instance;

	public AudioClip tire1;
	public AudioClip tire2;
	public AudioClip tire3;


	private float volume;
	private bool mute;

	void Awake()
	{
		instance = this;

	}
	void Start()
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
		print ("soundVolume " + PlayerPrefs.GetFloat("soundVolume"));
		volume = PlayerPrefs.GetFloat("soundVolume", 0.5f);
		mute = PlayerPrefs.GetInt("soundMute", 0) == 1 ? true : false;
	}


	/// <summary>
	/// Skipped while the source is playing, so rapid calls don't stack clips; otherwise Range(1,4)
	/// picks 1 to 3 at equal odds, at 0.1× the cached volume.
	/// </summary>
	public void playTire()
	{
		GetComponent <AudioSource> ().volume = 0.1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying) {
			int k = Random.Range (1, 4);
			switch (k) {
			case 1:
				GetComponent <AudioSource> ().PlayOneShot (tire1);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (tire2);
				break;
			case 3:
				GetComponent <AudioSource> ().PlayOneShot (tire3);
				break;
			}
		}

	}


}
