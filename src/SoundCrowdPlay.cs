/*
 * Plays random crowd reaction clips on one shared AudioSource, reached through the static instance
 * that Awake sets. The saved sound volume and mute flag are cached in Start and again whenever
 * EventAgregator.OnAudioButton fires. Each play method copies them onto the source and then fires
 * a one-shot. Every clip field the switches can pick must be assigned in the Inspector.
 */
using UnityEngine;

public class SoundCrowdPlay : MonoBehaviour {

	public static SoundCrowdPlay instance;

	public AudioClip cheering1;
	public AudioClip cheering2;
	public AudioClip laugh1;
	public AudioClip laugh2;
	public AudioClip oh1;
	public AudioClip oh2;
	public AudioClip oh3;
	public AudioClip oh4;
	public AudioClip wow1;
	public AudioClip wow2;
	public AudioClip wow3;
	public AudioClip yeah1;
	public AudioClip yeah2;
	public AudioClip yeah3;
	public AudioClip yeah4;
	public AudioClip yeah5;
	public AudioClip yeah6;

	/// <summary>
	/// Cached copies of the saved sound settings; they stay 0 and false until Start runs, so a play
	/// call made before then is silent.
	/// </summary>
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

	/// <summary>
	/// A missing soundVolume reads as 0.5 and a missing soundMute as 0, meaning unmuted; only the
	/// stored value 1 mutes.
	/// </summary>
	void newsound()
	{
		volume = PlayerPrefs.GetFloat("soundVolume", 0.5f);
		mute = PlayerPrefs.GetInt("soundMute", 0) == 1 ? true : false;
	}


	/// <summary>
	/// No isPlaying check here, so calls that come close together layer clips on top of each other.
	/// Range(1,3) excludes 3, giving 1 or 2 at equal odds.
	/// </summary>
	public void playCheering(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			int k = Random.Range (1,3);
			switch (k) {
			case 1:
				GetComponent <AudioSource> ().PlayOneShot (cheering1);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (cheering2);
				break;
			}

	}

	public void playLaugh(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			int k = Random.Range (1,3);
			switch (k) {
			case 1:
				GetComponent <AudioSource> ().PlayOneShot (laugh1);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (laugh2);
				break;
			}

	}

	public void playOh(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			// Range(1,5) gives 1 to 4.
			int k = Random.Range (1,5);
			switch (k) {
			case 1:
				GetComponent <AudioSource> ().PlayOneShot (oh1);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (oh2);
				break;
			case 3:
				GetComponent <AudioSource> ().PlayOneShot (oh3);
				break;
			case 4:
				GetComponent <AudioSource> ().PlayOneShot (oh4);
				break;
			}

	}

	public void playWow(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			// Range(1,4) gives 1 to 3.
			int k = Random.Range (1,4);
			switch (k) {
			case 1:
				GetComponent <AudioSource> ().PlayOneShot (wow1);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (wow2);
				break;
			case 3:
				GetComponent <AudioSource> ().PlayOneShot (wow3);
				break;
			}

	}

	/// <summary>
	/// Each case number maps to one of the six yeah clips, so adding a clip needs both a new case
	/// and a raised upper bound.
	/// </summary>
	public void playYeah(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			// Range(1,7) gives 1 to 6.
			int k = Random.Range (1,7);
			switch (k) {
			case 1:
				GetComponent <AudioSource> ().PlayOneShot (yeah1);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (yeah2);
				break;
			case 3:
				GetComponent <AudioSource> ().PlayOneShot (yeah3);
				break;
			case 4:
				GetComponent <AudioSource> ().PlayOneShot (yeah4);
				break;
			case 5:
				GetComponent <AudioSource> ().PlayOneShot (yeah5);
				break;
			case 6:
				GetComponent <AudioSource> ().PlayOneShot (yeah6);
				break;
			}

	}


}
