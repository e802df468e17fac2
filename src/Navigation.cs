using UnityEngine;

/// <summary>
/// The settings screen's music and sound bars. The statics hold the volumes between scenes.
/// </summary>
public class Navigation : MonoBehaviour {

	public static Navigation instance;

	public static float MusicBarStatic;
	public static float SoundBarStatic;

	public UISlider musicBar;
	public UISlider soundBar;

	void Awake()
	{
		instance = this;
		MusicBarStatic = PlayerPrefs.GetFloat("musicVolume", 0.5f);
		SoundBarStatic = PlayerPrefs.GetFloat("soundVolume", 0.5f);
		GetSettings();
	}

	/// <summary>
	/// Shows the volumes on the bars and makes every sound take the saved values.
	/// </summary>
	public void GetSettings()
	{
		musicBar.value = MusicBarStatic;
		soundBar.value = SoundBarStatic;
		EventAgregator.AudioButton();
	}

	/// <summary>
	/// Saves what the bars show.
	/// </summary>
	public void SetSettings()
	{
		MusicBarStatic = musicBar.value;
		SoundBarStatic = soundBar.value;
		PlayerPrefs.SetFloat("musicVolume", MusicBarStatic);
		PlayerPrefs.SetFloat("soundVolume", SoundBarStatic);
		PlayerPrefs.Save();
		EventAgregator.AudioButton();
	}
}
