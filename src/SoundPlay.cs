/*
 * Plays one-shot game event sounds through one AudioSource, reached via the static instance set in
 * Awake. Saved sound volume and mute are cached in Start and refreshed on each OnAudioButton
 * event. Every play method writes the cached volume times its own factor onto the source before
 * its clip starts, so the factor decides the loudness. The loss sound is delayed through a
 * coroutine, and the engine sound depends on the character saved in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class SoundPlay : MonoBehaviour {

	public static SoundPlay instance;

	public AudioClip checkPoint;
	public AudioClip coin;
	public AudioClip star1;
	public AudioClip star2;
	public AudioClip star3;
	public AudioClip explosion;
	public AudioClip tire;
	public AudioClip crash;
	public AudioClip nitro;
	public AudioClip garage;
	public AudioClip gaz1;
	public AudioClip gaz2;
	public AudioClip gaz3;
	public AudioClip LoseLabSnd;

	/// <summary>
	/// Stay 0 and false until Start calls newsound, so sounds requested before Start are silent.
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

	void newsound()
	{
		volume = PlayerPrefs.GetFloat("soundVolume", 0.5f);
		mute = PlayerPrefs.GetInt("soundMute", 0) == 1 ? true : false;
	}


	public void playCheckpoint(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (checkPoint);
	}

	public void playCoin(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (coin);
	}

	public void playStar1(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (star1);
	}

	public void playStar2(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (star2);
	}

	public void playStar3(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (star3);
	}

	public void playExplosion(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().PlayOneShot (explosion);
	}

	public void playCrash(){
		GetComponent <AudioSource> ().volume = 0.9f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (crash);

	}

	public void playNitro(){
		GetComponent <AudioSource> ().volume = 0.9f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (nitro);

	}

	public void playGarage(){
		GetComponent <AudioSource> ().volume = 0.9f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			GetComponent <AudioSource> ().PlayOneShot (garage);

	}

	/// <summary>
	/// Sets the volume now but starts the clip only after textSnd waits 0.95 s, so a play call made
	/// during that wait changes the volume the clip starts with.
	/// </summary>
	public void playLoseLab(){
		GetComponent <AudioSource> ().volume = 1f * volume;
		StartCoroutine (textSnd ());

	}

	/// <summary>
	/// Sets 2× the cached volume, then picks the engine clip from the saved character: 1 raises it
	/// to 4×, 2 and 3 keep 2×. Any other value, including a missing key read as 0, plays nothing.
	/// Example: a saved 0.5 asks for 2.0 for character 1.
	/// </summary>
	public void playGaz(){
		GetComponent <AudioSource> ().volume = 2f *  volume;
		GetComponent <AudioSource> ().mute = mute;
			switch (PlayerPrefs.GetInt("character")) {
			case 1:
				GetComponent <AudioSource> ().volume = 4f *  volume;
				GetComponent <AudioSource> ().mute = mute;
				GetComponent <AudioSource> ().PlayOneShot (gaz1);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (gaz2);
				break;
			case 3:
				GetComponent <AudioSource> ().PlayOneShot (gaz3);
				break;
			}

	}

	IEnumerator textSnd(){


		yield return new WaitForSeconds (0.95f);
		GetComponent <AudioSource> ().PlayOneShot (LoseLabSnd);

	}

}
