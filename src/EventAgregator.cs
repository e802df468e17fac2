/// <summary>
/// Raised when the sound settings change, so every sound script reads the saved volumes again.
/// </summary>
public static class EventAgregator {

	public delegate void AudioButtonHandler();
	public static event AudioButtonHandler OnAudioButton;

	public static void AudioButton()
	{
		if (OnAudioButton != null)
			OnAudioButton();
	}
}
