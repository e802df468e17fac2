/*
 * Speaks short voice lines for the selected rider through one AudioSource, using the static
 * instance set in Awake. Awake caches the saved sound volume, the mute flag and the character
 * number from PlayerPrefs, then subscribes to OnAudioButton to refresh the sound settings. Outside
 * the menu scene, Start may play a race-start line. Each play method sets volume and mute, then
 * picks the clip for character 1, 2 or 3 and plays nothing for any other number. Every play method
 * skips while the source is already playing, and all but playAaa and playAhahah also skip while
 * GameButClick.killed is true.
 */
using UnityEngine;
using System.Collections;

public class SoundVoice : MonoBehaviour {


	public static SoundVoice instance;

	/// <summary>
	/// Read once in Awake; only playChoose reads it again, so a change in PlayerPrefs after Awake
	/// reaches the other methods only once playChoose has run.
	/// </summary>
	private int character;

	private float volume;
	private bool mute;

	public AudioClip biker_aaa;
	public AudioClip biker_ai;
	public AudioClip biker_eheheh;
	public AudioClip biker_ohohoh;
	public AudioClip biker_ou;
	public AudioClip biker_yohoo;
	public AudioClip biker_choosemebaby;
	public AudioClip biker_vyberimenyadetka;
	public AudioClip biker_drivehard;
	public AudioClip biker_dovstrechi;

	public AudioClip babka_aaa;
	public AudioClip babka_ai;
	public AudioClip babka_eheheh;
	public AudioClip babka_oh;
	public AudioClip babka_ohohoh;
	public AudioClip babka_yohoo;
	public AudioClip babka_imgoingoff;
	public AudioClip babka_shaspoedu;
	public AudioClip babka_poehalisbabuley;
	public AudioClip babka_whoisyourgranny;

	public AudioClip travor_aaa;
	public AudioClip travor_ahahah;
	public AudioClip travor_ai;
	public AudioClip travor_eheheh;
	public AudioClip travor_ou;
	public AudioClip travor_yohoo;
	public AudioClip travor_borntorace;
	public AudioClip travor_gonkiumenyavkrovi;
	public AudioClip travor_letsspeedup;
	public AudioClip travor_poehali;


	/// <summary>
	/// newsound runs before the subscription, so the cached values are set even if the event never
	/// fires.
	/// </summary>
	void Awake()
	{
		instance = this;

		newsound();
		character = PlayerPrefs.GetInt ("character");
		EventAgregator.OnAudioButton += newsound;
	}
	void OnDestroy()
	{
		EventAgregator.OnAudioButton -= newsound;
	}

	/// <summary>
	/// Missing keys read as volume 0.5 and unmuted; only a stored soundMute of 1 mutes.
	/// </summary>
	void newsound()
	{
		volume = PlayerPrefs.GetFloat("soundVolume", 0.5f);
		mute = PlayerPrefs.GetInt("soundMute", 0) == 1 ? true : false;
	}

	void Start(){
		if (Application.loadedLevelName != "menu" ) {
			StartCoroutine (StartRace ());
		}
	}

	/// <summary>
	/// Range(1,3) gives 1 or 2, so the start line is attempted in about half of the races, 0.5 s
	/// after Start. It can still be skipped by the isPlaying or killed checks in playStart.
	/// </summary>
	IEnumerator StartRace () {

		int k = Random.Range (1,3);

		yield return new WaitForSeconds (0.5f);
		if ( k == 1) {
			instance.playStart ();
		}
		yield return new WaitForSeconds (0.1f);

	}

	/// <summary>
	/// Plays at 0.4× the cached volume, e.g. 0.2 for a saved 0.5, and unlike most lines ignores
	/// GameButClick.killed.
	/// </summary>
	public void playAaa(){
		GetComponent <AudioSource> ().volume = 0.4f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying){
		switch (character) {
		case 1:
			GetComponent <AudioSource> ().PlayOneShot (biker_aaa);
			break;
		case 2:
			GetComponent <AudioSource> ().PlayOneShot (babka_aaa);
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_aaa);
			break;
		}
		}
	}

	/// <summary>
	/// Only character 3 has a clip here; cases 1 and 2 play nothing.
	/// </summary>
	public void playAhahah(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying){
		switch (character) {
		case 1:
			break;
		case 2:
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_ahahah);
			break;
		}
		}
	}

	public void playAi(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying && !GameButClick.killed){
			switch (character) {
			case 1:
				GetComponent <AudioSource> ().PlayOneShot (biker_ai);
				break;
			case 2:
				GetComponent <AudioSource> ().PlayOneShot (babka_ai);
				break;
			case 3:
				GetComponent <AudioSource> ().PlayOneShot (travor_ai);
				break;
			}
		}
	}

	public void playEheheh(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying && !GameButClick.killed){
		switch (character) {
		case 1:
			GetComponent <AudioSource> ().PlayOneShot (biker_eheheh);
			break;
		case 2:
			GetComponent <AudioSource> ().PlayOneShot (babka_eheheh);
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_eheheh);
			break;
		}
		}
	}


	public void playOhohoh(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying && !GameButClick.killed){
		switch (character) {
		case 1:
			GetComponent <AudioSource> ().PlayOneShot (biker_ohohoh);
			break;
		case 2:
			GetComponent <AudioSource> ().PlayOneShot (babka_ohohoh);
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_ahahah);
			break;
		}
		}
	}

	public void playOu(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying && !GameButClick.killed){
		switch (character) {
		case 1:
			GetComponent <AudioSource> ().PlayOneShot (biker_ou);
			break;
		case 2:
			GetComponent <AudioSource> ().PlayOneShot (babka_oh);
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_ou);
			break;
		}
		}
	}

	public void playYohoo(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying && !GameButClick.killed){
		switch (character) {
		case 1:
			GetComponent <AudioSource> ().PlayOneShot (biker_yohoo);
			break;
		case 2:
			GetComponent <AudioSource> ().PlayOneShot (babka_yohoo);
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_yohoo);
			break;
		}
		}
	}


	/// <summary>
	/// Re-reads the character so the line matches a selection just changed in PlayerPrefs, and asks
	/// for 3× the cached volume, e.g. 1.5 for a saved 0.5.
	/// </summary>
	public void playChoose(){
		GetComponent <AudioSource> ().volume = 3f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		character = PlayerPrefs.GetInt ("character");
		if (!GetComponent <AudioSource> ().isPlaying && !GameButClick.killed){
		switch (character) {
		case 1:
			GetComponent <AudioSource> ().PlayOneShot (biker_choosemebaby);
			break;
		case 2:
			GetComponent <AudioSource> ().PlayOneShot (babka_whoisyourgranny);
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_borntorace);
			break;
		}
		}
	}

	/// <summary>
	/// Called from StartRace through the static instance, with the character cached in Awake.
	/// </summary>
	public void playStart(){
		GetComponent <AudioSource> ().volume = 1f *  volume;
		GetComponent <AudioSource> ().mute = mute;
		if (!GetComponent <AudioSource> ().isPlaying && !GameButClick.killed){
		switch (character) {
		case 1:
			GetComponent <AudioSource> ().PlayOneShot (biker_drivehard);
			break;
		case 2:
			GetComponent <AudioSource> ().PlayOneShot (babka_imgoingoff);
			break;
		case 3:
			GetComponent <AudioSource> ().PlayOneShot (travor_letsspeedup);
			break;
		}
		}
	}


}
