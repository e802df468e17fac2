/*
 * Drives the in-game button HUD of a bike level. One MonoBehaviour sits on many button objects,
 * and each instance branches on its own GameObject name in Update, OnPress and OnClick. Awake on
 * every instance refills shared static references to the HUD objects, and on ReplayBut it also
 * picks the active bike and rider from the saved character number. Press and release set static
 * go, stop and tilt flags plus Animator booleans, while clicks handle pause, audio toggles,
 * respawn and scene loads. setPause and setShop freeze or resume time and audio and hide the HUD
 * through DisableObj and EnableObj, and ad events or app suspension route into the same pause.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class GameButClick : MonoBehaviour
{
	/// <summary>
	/// Set only on the ReplayBut instance in Awake, and used only by the setRagDoll coroutine that
	/// the same instance starts, so other instances leave it null.
	/// </summary>
	private GameObject motorbike;
	/// <summary>
	/// Rider ragdoll for the selected character; hidden in Start and reattached to the bike during
	/// respawn.
	/// </summary>
	public static GameObject char_ragdoll_main;

	/// <summary>
	/// Animated rider that setRagDoll reactivates once the ragdoll is put away.
	/// </summary>
	public static GameObject char_ani;

	/// <summary>
	/// Animator read by every instance's Update and OnPress, so it must be assigned by ReplayBut's
	/// Awake before any arrow key or button input arrives.
	/// </summary>
	public static Animator char_animator;

	/// <summary>
	/// True while GoBut is held and the rider is not killed; OnPress clears it on release.
	/// </summary>
	public static bool go = false;

	public static bool stop = false;

	/// <summary>
	/// Mirrors the pause or shop state; the Escape handling in Update reads it to pick between
	/// opening and closing.
	/// </summary>
	public static bool pause = false;

	/// <summary>
	/// Blocks tilt, go, stop and arrow-key input; cleared in Awake and again at the end of
	/// setRagDoll.
	/// </summary>
	public static bool killed = false;

	public static GameObject pauseSub;

	/// <summary>
	/// Raised on both press and release of GoBut and of StopBut.
	/// </summary>
	public static UnityEvent OnGoClick = new UnityEvent();

	public static UnityEvent OnReplayClick = new UnityEvent();

	/// <summary>
	/// The HUD references below are cached while the objects are still active, because
	/// GameObject.Find returns only active objects and DisableObj later deactivates them.
	/// </summary>
	public static GameObject replayBut;

	public static GameObject leftTiltBut;

	public static GameObject rightTiltBut;

	public static GameObject goBut;

	public static GameObject stopBut;

	public static GameObject progressLine;

	public static GameObject ShopBut;

	public static GameObject PauseBut;

	public static bool canGaz;

	/// <summary>
	/// True while the shop view holds the game frozen; it stops app suspension and ad events from
	/// opening the pause view on top of it.
	/// </summary>
	public static bool selectshop = false;
	
	/// <summary>
	/// Saved character number (1, 2 or 3) that chooses which bike, ragdoll and animated rider are
	/// used.
	/// </summary>
	private static int character;
	
	/// <summary>
	/// Volume stored before muting, so the next click can restore it; it lives on the instance
	/// only, so it starts at 0 in each new scene.
	/// </summary>
	private float mscPrevPos;
	
	private float sndPrevPos;
	
	private void Awake()
	{
		// Every instance runs this Awake, so the statics are reset and re-found once per button;
		// each pass stores the same values.
		GameButClick.canGaz = false;
		GameButClick.killed = false;
		GameButClick.pauseSub = GameObject.Find("PauseSub");
		try
		{
			GameButClick.ShopBut = GameObject.Find("ShopBut");
		}
		catch
		{
		}
		GameButClick.PauseBut = GameObject.Find("PauseBut");
		GameButClick.replayBut = GameObject.Find("ReplayBut");
		GameButClick.leftTiltBut = GameObject.Find("LeftTiltBut");
		GameButClick.rightTiltBut = GameObject.Find("RightTiltBut");
		GameButClick.goBut = GameObject.Find("GoBut");
		GameButClick.stopBut = GameObject.Find("StopBut");
		GameButClick.progressLine = GameObject.Find("ProgressLine");
		GameButClick.character = PlayerPrefs.GetInt("character");
		// Parks the pause panel at local y 2000 while it is not shown; setPause(true) moves it to
		// the origin.
		GameButClick.pauseSub.transform.localPosition = new Vector3(0f, 2000f, 0f);
		// Only the ReplayBut instance selects the bike and rider, so a single object assigns the
		// shared character statics.
		if (base.name == "ReplayBut")
		{
			// Keeps the bike that matches the character and deactivates the other two if they
			// exist; any value other than 1, 2 or 3 leaves motorbike and the character statics
			// unassigned.
			switch (GameButClick.character)
			{
			case 1:
				this.motorbike = GameObject.Find("MOTORBIKE1");
				if (GameObject.Find("MOTORBIKE2"))
				{
					GameObject.Find("MOTORBIKE2").SetActive(false);
				}
				if (GameObject.Find("MOTORBIKE3"))
				{
					GameObject.Find("MOTORBIKE3").SetActive(false);
				}
				GameButClick.char_ragdoll_main = GameObject.Find("BIKER_RAGDOLL");
				GameButClick.char_ani = GameObject.Find("biker_animated");
				GameButClick.char_animator = GameButClick.char_ani.GetComponent<Animator>();
				break;
			case 2:
				this.motorbike = GameObject.Find("MOTORBIKE2");
				if (GameObject.Find("MOTORBIKE1"))
				{
					GameObject.Find("MOTORBIKE1").SetActive(false);
				}
				if (GameObject.Find("MOTORBIKE3"))
				{
					GameObject.Find("MOTORBIKE3").SetActive(false);
				}
				GameButClick.char_ragdoll_main = GameObject.Find("BABUSHKA_RAGDOLL");
				GameButClick.char_ani = GameObject.Find("babushka_animated");
				GameButClick.char_animator = GameButClick.char_ani.GetComponent<Animator>();
				break;
			case 3:
				this.motorbike = GameObject.Find("MOTORBIKE3");
				if (GameObject.Find("MOTORBIKE1"))
				{
					GameObject.Find("MOTORBIKE1").SetActive(false);
				}
				if (GameObject.Find("MOTORBIKE2"))
				{
					GameObject.Find("MOTORBIKE2").SetActive(false);
				}
				GameButClick.char_ragdoll_main = GameObject.Find("TRAVOR_RAGDOLL");
				GameButClick.char_ani = GameObject.Find("travor_animated");
				GameButClick.char_animator = GameButClick.char_ani.GetComponent<Animator>();
				break;
			}
		}
	}
	
	private void Start()
	{
		// Clears input and pause state left over in the statics from a previous scene, and
		// restores normal time and audio in case the scene was left while paused.
		GameButClick.stop = false;
		GameButClick.go = false;
		GameButClick.pause = false;
		GameButClick.pauseSub.transform.localPosition = new Vector3(0f, 2000f, 0f);
		Time.timeScale = 1f;
		AudioListener.pause = false;
		// Both replay button variants hide the ragdoll at start, so only the animated rider is
		// visible when the level begins.
		if (base.name == "ReplayBut" || base.name == "ReplayBut2")
		{
			GameButClick.char_ragdoll_main.SetActive(false);
		}
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed button off the
	/// ad event lists; every enabled instance subscribes, so one event calls setPause(true) once
	/// per button and leaves the same state each time.
	/// </summary>
	private void OnEnable()
	{
		AMEvents.Ad.Banner.Click += this.OnBannerClick;
		AMEvents.Ad.Interstitial.Impression += this.OnFullBannerImpression;
	}
	
	private void OnDisable()
	{
		AMEvents.Ad.Banner.Click -= this.OnBannerClick;
		AMEvents.Ad.Interstitial.Impression -= this.OnFullBannerImpression;
	}
	
	/// <summary>
	/// When the app is suspended mid-race, the game is paused so it is frozen on return; nothing
	/// happens once the race has ended, while a purchase error is shown or while the shop is open.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus && !CheckPointDetector.ended && !PurchaseError.active && !selectshop)
        {
            setPause(true);
        }
		Debug.Log("pauseStatus = " + pauseStatus);
	}
	
	/// <summary>
	/// A banner click or an interstitial impression pauses the game under the same conditions as
	/// app suspension.
	/// </summary>
	private void OnBannerClick()
	{
		if (!CheckPointDetector.ended && !PurchaseError.active && !selectshop)
			setPause(true);
	}
	
	private void OnFullBannerImpression()
	{
		if (!CheckPointDetector.ended && !PurchaseError.active && !selectshop)
			setPause(true);
	}
	
	private void Update()
	{
		// Escape on PauseBut only opens the pause, while the PauseBackToGameBut branch only closes
		// it, so one key press toggles through whichever instance matches the current state.
		if (base.name == "PauseBut")
		{
			// The next if has no braces, so it runs only when Escape went down this frame.
			if (Input.GetKeyDown(KeyCode.Escape))
			if (!CheckPointDetector.ended && !PurchaseError.active && GameButClick.pause == false)
				setPause(!GameButClick.pause);
		}
		// Escape from the shop calls setShop(false), because the check requires pause to be true
		// and !pause is then false.
		if (base.name == "ShopBackToGameBut" && Input.GetKeyDown(KeyCode.Escape))
		{
            if (!CheckPointDetector.ended && !PurchaseError.active && GameButClick.pause == true)
                setShop(!GameButClick.pause);
        }
		if (base.name == "PauseBackToGameBut" && Input.GetKeyDown(KeyCode.Escape))
		{
            if (!CheckPointDetector.ended && !PurchaseError.active && GameButClick.pause == true)
                setPause(!GameButClick.pause);
        }
		// Arrow keys mirror the on-screen buttons: the Animator flag is cleared while the key is
		// held and set again on release, matching OnPress. Every instance runs this block, so the
		// same value is set once per button each frame.
		if (Input.GetKeyDown(KeyCode.UpArrow) && !GameButClick.killed)
		{
			GameButClick.char_animator.SetBool("Go", false);
		}
		else if (Input.GetKeyUp(KeyCode.UpArrow) && !GameButClick.killed)
		{
			GameButClick.char_animator.SetBool("Go", true);
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow) && !GameButClick.killed)
		{
			GameButClick.char_animator.SetBool("TiltLeft", false);
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow) && !GameButClick.killed)
		{
			GameButClick.char_animator.SetBool("TiltLeft", true);
		}
		if (Input.GetKeyDown(KeyCode.RightArrow) && !GameButClick.killed)
		{
			GameButClick.char_animator.SetBool("TiltRight", false);
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow) && !GameButClick.killed)
		{
			GameButClick.char_animator.SetBool("TiltRight", true);
		}
	}
	
	/// <summary>
	/// Receives true when the button is pressed and false when it is released; the release and the
	/// killed case share the else branches, so a killed rider always ends with the flag cleared and
	/// the button at normal scale.
	/// </summary>
	private void OnPress(bool pressed)
	{
		switch (base.name)
		{
		// Closes the connection message and logs the close to analytics.
		case "InternetClose":
			PurchaseError.instance.CloseMessage(GameObject.Find("Internet"));
			AnalyticsEvent.Send("Internet_podl_close");
			break;
		case "LeftTiltBut":
			if (!GameButClick.killed && pressed)
			{
				// In the tutorial, the first tilt press resumes time, stops the hint animation on
				// the oval, dims this button's sprite to alpha 1 of 255, lowers its depth, tweens
				// the temno overlay and enables the colliders of the other controls.
				if (Application.loadedLevelName == "tutor")
				{
					Time.timeScale = 1f;
					base.gameObject.GetComponentInChildren<UI2DSprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
					GameObject.Find("LeftTiltBut/oval").GetComponent<TweenScale>().enabled = false;
					GameObject.Find("LeftTiltBut/oval").GetComponent<TweenAlpha>().enabled = false;
					base.gameObject.GetComponent<UIWidget>().depth = 1;
					TweenColor.Begin(GameObject.Find("temno"), 0.35f, new Color32(0, 0, 0, 1));
					GameObject.Find("GoBut").GetComponent<BoxCollider>().enabled = true;
					GameObject.Find("RightTiltBut").GetComponent<BoxCollider>().enabled = true;
				}
				BikeTilt.left = true;
				// Pressed buttons shrink to 0.9 scale as feedback; release restores 1.
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				// This check is always true inside the branch above, since that branch already
				// requires !killed.
				if (!GameButClick.killed)
				{
					GameButClick.char_animator.SetBool("TiltLeft", false);
				}
			}
			else
			{
				BikeTilt.left = false;
				base.transform.localScale = new Vector3(1f, 1f, 1f);
				// On release while killed, the Animator is left untouched so input cannot change
				// the rider's animation.
				if (!GameButClick.killed)
				{
					GameButClick.char_animator.SetBool("TiltLeft", true);
				}
			}
			break;
		case "RightTiltBut":
			if (!GameButClick.killed && pressed)
			{
				if (Application.loadedLevelName == "tutor")
				{
					Time.timeScale = 1f;
					base.gameObject.GetComponentInChildren<UI2DSprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
					GameObject.Find("RightTiltBut/oval").GetComponent<TweenScale>().enabled = false;
					GameObject.Find("RightTiltBut/oval").GetComponent<TweenAlpha>().enabled = false;
					base.gameObject.GetComponent<UIWidget>().depth = 1;
					TweenColor.Begin(GameObject.Find("temno"), 0.35f, new Color32(0, 0, 0, 1));
					GameObject.Find("GoBut").GetComponent<BoxCollider>().enabled = true;
					GameObject.Find("LeftTiltBut").GetComponent<BoxCollider>().enabled = true;
				}
				BikeTilt.right = true;
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				if (!GameButClick.killed)
				{
					GameButClick.char_animator.SetBool("TiltRight", false);
				}
			}
			else
			{
				BikeTilt.right = false;
				base.transform.localScale = new Vector3(1f, 1f, 1f);
				if (!GameButClick.killed)
				{
					GameButClick.char_animator.SetBool("TiltRight", true);
				}
			}
			break;
		case "GoBut":
			// The event fires before the press check, so listeners are notified on press, on
			// release and even while killed.
			if (GameButClick.OnGoClick != null)
			{
				GameButClick.OnGoClick.Invoke();
			}
			if (!GameButClick.killed && pressed)
			{
				if (Application.loadedLevelName == "tutor")
				{
					base.gameObject.GetComponentInChildren<Animation>().enabled = false;
					base.gameObject.GetComponentInChildren<UI2DSprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
					base.gameObject.GetComponent<UIWidget>().depth = 1;
					TweenColor.Begin(GameObject.Find("temno"), 0.35f, new Color32(0, 0, 0, 1));
				}
				GameButClick.go = true;
				// Outside the tutorial the TweenScale is switched off, so it no longer drives the
				// scale that is set next.
				if (Application.loadedLevelName != "tutor")
				{
					base.GetComponent<TweenScale>().enabled = false;
				}
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				if (!GameButClick.killed)
				{
					GameButClick.char_animator.SetBool("Go", false);
				}
			}
			else
			{
				GameButClick.go = false;
				base.transform.localScale = new Vector3(1f, 1f, 1f);
				if (!GameButClick.killed)
				{
					GameButClick.char_animator.SetBool("Go", true);
				}
			}
			break;
		case "StopBut":
			// StopBut raises the same OnGoClick event as GoBut, on both press and release.
			if (GameButClick.OnGoClick != null)
			{
				GameButClick.OnGoClick.Invoke();
			}
			if (!GameButClick.killed && pressed)
			{
				GameButClick.stop = true;
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			}
			else
			{
				GameButClick.stop = false;
				base.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			break;
		}
	}
	
	/// <summary>
	/// Fires after a completed press; tilt and go only continue the tutorial steps here, while
	/// their actual input is handled in OnPress.
	/// </summary>
	private void OnClick()
	{
		switch (base.name)
		{
		case "LeftTiltBut":
			if (Application.loadedLevelName == "tutor")
			{
				Time.timeScale = 1f;
				// The tutorial clicks unlock the remaining controls: each tilt button enables
				// StopBut and the opposite tilt button.
				GameObject.Find("StopBut").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("RightTiltBut").GetComponent<BoxCollider>().enabled = true;
			}
			break;
		case "RightTiltBut":
			if (Application.loadedLevelName == "tutor")
			{
				Time.timeScale = 1f;
				GameObject.Find("StopBut").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("LeftTiltBut").GetComponent<BoxCollider>().enabled = true;
			}
			break;
		case "GoBut":
			if (Application.loadedLevelName == "tutor")
			{
				base.gameObject.GetComponentInChildren<Animation>().enabled = false;
				base.gameObject.GetComponentInChildren<UI2DSprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
				base.gameObject.GetComponent<UIWidget>().depth = 1;
				TweenColor.Begin(GameObject.Find("temno"), 0.35f, new Color32(0, 0, 0, 1));
			}
			break;
		case "MusicBut":
			// Toggles music mute. For example, with the volume at 0.8 the first click stores 0.8
			// and sets 0, and the next click restores 0.8; if no value was stored (the volume was
			// already 0 when this scene loaded), it falls back to 0.5.
			if (PlayerPrefs.GetFloat("musicVolume") != 0f)
			{
				this.mscPrevPos = PlayerPrefs.GetFloat("musicVolume");
				base.GetComponent<UISprite>().spriteName = "b_music_off";
				PlayerPrefs.SetFloat("musicVolume", 0f);
				Navigation.MusicBarStatic = 0f;
				// Navigation.MusicBarStatic is updated before GetSettings is called, and the
				// preference is written first, so whatever GetSettings reads already holds the new
				// volume.
				Navigation.instance.GetSettings();
				Debug.Log("b_music_off");
			}
			else if (this.mscPrevPos == 0f)
			{
				base.GetComponent<UISprite>().spriteName = "b_music_on";
				PlayerPrefs.SetFloat("musicVolume", 0.5f);
				Navigation.MusicBarStatic = 0.5f;
				Navigation.instance.GetSettings();
				Debug.Log("b_music_on");
			}
			else
			{
				base.GetComponent<UISprite>().spriteName = "b_music_on";
				PlayerPrefs.SetFloat("musicVolume", this.mscPrevPos);
				Navigation.MusicBarStatic = this.mscPrevPos;
				Navigation.instance.GetSettings();
				Debug.Log("b_music_on 2");
			}
			break;
		case "SoundBut":
			// Same mute toggle as MusicBut, applied to soundVolume with sndPrevPos as the stored
			// value and 0.5 as the fallback.
			if (PlayerPrefs.GetFloat("soundVolume") != 0f)
			{
				this.sndPrevPos = PlayerPrefs.GetFloat("soundVolume");
				base.GetComponent<UISprite>().spriteName = "b_sound_off";
				PlayerPrefs.SetFloat("soundVolume", 0f);
				Navigation.SoundBarStatic = 0f;
				Navigation.instance.GetSettings();
			}
			else if (this.sndPrevPos == 0f)
			{
				base.GetComponent<UISprite>().spriteName = "b_sound_on";
				PlayerPrefs.SetFloat("soundVolume", 0.5f);
				Navigation.SoundBarStatic = 0.5f;
				Navigation.instance.GetSettings();
			}
			else
			{
				base.GetComponent<UISprite>().spriteName = "b_sound_on";
				PlayerPrefs.SetFloat("soundVolume", this.sndPrevPos);
				Navigation.SoundBarStatic = this.sndPrevPos;
				Navigation.instance.GetSettings();
			}
			break;
		case "ReplayBut":
			if (GameButClick.OnReplayClick != null)
			{
				GameButClick.OnReplayClick.Invoke();
			}
			AnalyticsEvent.Send("ReplayBut");
			// Restores full alpha (255) on the controls and the progress line, undoing the alpha-1
			// dimming applied in the tutorial and by DisableObj.
			GameObject.Find("RightTiltBut").GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			GameObject.Find("LeftTiltBut").GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			GameObject.Find("StopBut").GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			GameObject.Find("GoBut").GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			if (Application.loadedLevelName != "tutor")
			{
				// Stops and resets the lose label: animation and rotation tween off, rotation set
				// to -20 degrees around z and scale set to zero so it no longer shows.
				GameObject.Find("LoseLabel1").GetComponent<Animation>().Stop();
				GameObject.Find("LoseLabel1").GetComponent<Animation>().enabled = false;
				GameObject.Find("LoseLabel1").GetComponent<TweenRotation>().enabled = false;
				GameObject.Find("LoseLabel1").transform.localRotation = Quaternion.Euler(0f, 0f, -20f);
				GameObject.Find("LoseLabel1").transform.localScale = new Vector3(0f, 0f, 0f);
			}
			GameObject.Find("ProgressLine").GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			// These two scenes reload entirely instead of respawning the bike at a checkpoint.
			if (Application.loadedLevelName == "Forest_location_3" || Application.loadedLevelName == "Forest_location_5")
			{
				Application.LoadLevel(Application.loadedLevelName);
			}
			else
			{
				// Starts the respawn coroutine, which runs over several frames; the race time
				// reset below happens immediately in this same call.
				base.StartCoroutine(this.setRagDoll());
				// The checks run in order, so the last checkpoint flag that is set wins: with
				// Checkp2 and Checkp3 both true, raceTime ends as TimeCheck3. With no flag set,
				// the race restarts at 0.
				if (CheckPointDetector.Checkp1)
				{
					CheckPointDetector.raceTime = CheckPointDetector.TimeCheck1;
				}
				if (CheckPointDetector.Checkp2)
				{
					CheckPointDetector.raceTime = CheckPointDetector.TimeCheck2;
				}
				if (CheckPointDetector.Checkp3)
				{
					CheckPointDetector.raceTime = CheckPointDetector.TimeCheck3;
				}
				if (CheckPointDetector.Checkp4)
				{
					CheckPointDetector.raceTime = CheckPointDetector.TimeCheck4;
				}
				if (CheckPointDetector.Checkp5)
				{
					CheckPointDetector.raceTime = CheckPointDetector.TimeCheck5;
				}
				if (!CheckPointDetector.Checkp1 && !CheckPointDetector.Checkp2 && !CheckPointDetector.Checkp3 && !CheckPointDetector.Checkp4 && !CheckPointDetector.Checkp5)
				{
					CheckPointDetector.raceTime = 0;
				}
			}
			if (Application.loadedLevelName == "tutor")
			{
				// In the tutorial the overlay tween ignores time scale, so it completes even when
				// the game is paused.
				TweenColor.Begin(GameObject.Find("temno"), 0.01f, new Color32(0, 0, 0, 1)).ignoreTimeScale = true;
				GameObject.Find("ReplayBut/kvad").GetComponent<Animation>().enabled = false;
				GameObject.Find("ReplayBut/kvad").GetComponent<UI2DSprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
				GameObject.Find("ReplayBut").GetComponent<UIWidget>().depth = 1;
			}
			break;
		case "PauseBut":
			AnalyticsEvent.Send("PauseBut");
			// Toggles the pause, refreshes the ad delay timer and shows an interstitial; that
			// interstitial's impression event then calls setPause(true) again, which keeps the
			// pause open.
			setPause(!GameButClick.pause);
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			break;
		case "PauseBackToGameBut":
			setPause(!GameButClick.pause);
			// After resuming, settings are reapplied and each bike that is still active restarts
			// its sound; GameObject.Find skips the bikes deactivated in Awake.
			Navigation.instance.SetSettings();
			EventAgregator.AudioButton();
			if (GameObject.Find("MOTORBIKE1"))
			{
				GameObject.Find("MOTORBIKE1").GetComponent<SoundController>().SND();
				Debug.Log("KEK");
			}
			if (GameObject.Find("MOTORBIKE2"))
			{
				GameObject.Find("MOTORBIKE2").GetComponent<SoundController>().SND();
				Debug.Log("KEK");
			}
			if (GameObject.Find("MOTORBIKE3"))
			{
				GameObject.Find("MOTORBIKE3").GetComponent<SoundController>().SND();
				Debug.Log("KEK");
			}
			break;
		case "ShopBut":
			break;
		case "ShopBackToGameBut":
			AnalyticsEvent.Send("ShopBackToGameBut");
			break;
		case "ExitBut":
			AnalyticsEvent.Send("ExitBut");
			// Sets the menu camera mode and location statics before loading, so the menu scene
			// reads them when it starts.
			MenuCameraLook.cameraMode = 1;
			MenuButClick.location = 1;
			Application.LoadLevel("menu");
			break;
		case "RetryBut":
			// Reloads the current scene; tutor and the fifteen location scenes (Sand, Forest and
			// City, 1 to 5) are listed, and any other scene name loads nothing.
			if (Application.loadedLevelName == "tutor")
			{
				Application.LoadLevel("tutor");
			}
			if (Application.loadedLevelName == "Sand_location_1")
			{
				Application.LoadLevel("Sand_location_1");
			}
			if (Application.loadedLevelName == "Sand_location_2")
			{
				Application.LoadLevel("Sand_location_2");
			}
			if (Application.loadedLevelName == "Sand_location_3")
			{
				Application.LoadLevel("Sand_location_3");
			}
			if (Application.loadedLevelName == "Sand_location_4")
			{
				Application.LoadLevel("Sand_location_4");
			}
			if (Application.loadedLevelName == "Sand_location_5")
			{
				Application.LoadLevel("Sand_location_5");
			}
			if (Application.loadedLevelName == "Forest_location_1")
			{
				Application.LoadLevel("Forest_location_1");
			}
			if (Application.loadedLevelName == "Forest_location_2")
			{
				Application.LoadLevel("Forest_location_2");
			}
			if (Application.loadedLevelName == "Forest_location_3")
			{
				Application.LoadLevel("Forest_location_3");
			}
			if (Application.loadedLevelName == "Forest_location_4")
			{
				Application.LoadLevel("Forest_location_4");
			}
			if (Application.loadedLevelName == "Forest_location_5")
			{
				Application.LoadLevel("Forest_location_5");
			}
			if (Application.loadedLevelName == "City_location_1")
			{
				Application.LoadLevel("City_location_1");
			}
			if (Application.loadedLevelName == "City_location_2")
			{
				Application.LoadLevel("City_location_2");
			}
			if (Application.loadedLevelName == "City_location_3")
			{
				Application.LoadLevel("City_location_3");
			}
			if (Application.loadedLevelName == "City_location_4")
			{
				Application.LoadLevel("City_location_4");
			}
			if (Application.loadedLevelName == "City_location_5")
			{
				Application.LoadLevel("City_location_5");
			}
			break;
		case "NextBut":
			AnalyticsEvent.Send("Next_button");
			// Loads the next level in order: Sand 1 to 5, then Forest 1 to 5, then City 1 to 5,
			// then the menu; the tutorial leads to Sand_location_1.
			if (Application.loadedLevelName == "Sand_location_1")
			{
				Application.LoadLevel("Sand_location_2");
			}
			if (Application.loadedLevelName == "Sand_location_2")
			{
				Application.LoadLevel("Sand_location_3");
			}
			if (Application.loadedLevelName == "Sand_location_3")
			{
				Application.LoadLevel("Sand_location_4");
			}
			if (Application.loadedLevelName == "Sand_location_4")
			{
				Application.LoadLevel("Sand_location_5");
			}
			if (Application.loadedLevelName == "Sand_location_5")
			{
				Application.LoadLevel("Forest_location_1");
			}
			if (Application.loadedLevelName == "Forest_location_1")
			{
				Application.LoadLevel("Forest_location_2");
			}
			if (Application.loadedLevelName == "Forest_location_2")
			{
				Application.LoadLevel("Forest_location_3");
			}
			if (Application.loadedLevelName == "Forest_location_3")
			{
				Application.LoadLevel("Forest_location_4");
			}
			if (Application.loadedLevelName == "Forest_location_4")
			{
				Application.LoadLevel("Forest_location_5");
			}
			if (Application.loadedLevelName == "Forest_location_5")
			{
				Application.LoadLevel("City_location_1");
			}
			if (Application.loadedLevelName == "City_location_1")
			{
				Application.LoadLevel("City_location_2");
			}
			if (Application.loadedLevelName == "City_location_2")
			{
				Application.LoadLevel("City_location_3");
			}
			if (Application.loadedLevelName == "City_location_3")
			{
				Application.LoadLevel("City_location_4");
			}
			if (Application.loadedLevelName == "City_location_4")
			{
				Application.LoadLevel("City_location_5");
			}
			if (Application.loadedLevelName == "City_location_5")
			{
				Application.LoadLevel("menu");
			}
			if (Application.loadedLevelName == "tutor")
			{
				Application.LoadLevel("Sand_location_1");
			}
			break;
		case "PauseExitBut":
			AnalyticsEvent.Send("PauseExitBut");
			// Same as ExitBut, with its own analytics event.
			MenuCameraLook.cameraMode = 1;
			MenuButClick.location = 1;
			Application.LoadLevel("menu");
			break;
		case "PauseRetryBut":
			AnalyticsEvent.Send("PauseRetryBut");
			// Reloads the current location; tutor is not in this list, so in the tutorial the
			// button only sends the analytics event.
			if (Application.loadedLevelName == "Sand_location_1")
			{
				Application.LoadLevel("Sand_location_1");
			}
			if (Application.loadedLevelName == "Sand_location_2")
			{
				Application.LoadLevel("Sand_location_2");
			}
			if (Application.loadedLevelName == "Sand_location_3")
			{
				Application.LoadLevel("Sand_location_3");
			}
			if (Application.loadedLevelName == "Sand_location_4")
			{
				Application.LoadLevel("Sand_location_4");
			}
			if (Application.loadedLevelName == "Sand_location_5")
			{
				Application.LoadLevel("Sand_location_5");
			}
			if (Application.loadedLevelName == "Forest_location_1")
			{
				Application.LoadLevel("Forest_location_1");
			}
			if (Application.loadedLevelName == "Forest_location_2")
			{
				Application.LoadLevel("Forest_location_2");
			}
			if (Application.loadedLevelName == "Forest_location_3")
			{
				Application.LoadLevel("Forest_location_3");
			}
			if (Application.loadedLevelName == "Forest_location_4")
			{
				Application.LoadLevel("Forest_location_4");
			}
			if (Application.loadedLevelName == "Forest_location_5")
			{
				Application.LoadLevel("Forest_location_5");
			}
			if (Application.loadedLevelName == "City_location_1")
			{
				Application.LoadLevel("City_location_1");
			}
			if (Application.loadedLevelName == "City_location_2")
			{
				Application.LoadLevel("City_location_2");
			}
			if (Application.loadedLevelName == "City_location_3")
			{
				Application.LoadLevel("City_location_3");
			}
			if (Application.loadedLevelName == "City_location_4")
			{
				Application.LoadLevel("City_location_4");
			}
			if (Application.loadedLevelName == "City_location_5")
			{
				Application.LoadLevel("City_location_5");
			}
			break;
		}
	}
	
	/// <summary>
	/// Puts the crashed bike back together and respawns it over several steps. WaitForSeconds runs
	/// on scaled time, so while Time.timeScale is 0 the coroutine stays suspended until the game
	/// resumes.
	/// </summary>
	private IEnumerator setRagDoll()
	{
		// Reparents the wheels, body and fork to the bike, restores their saved local positions
		// and rotations, and hides them until the next physics step.
		CheckPointDetector.frontWheel.transform.parent = this.motorbike.transform;
		CheckPointDetector.rearWheel.transform.parent = this.motorbike.transform;
		CheckPointDetector.bikeBody.transform.parent = this.motorbike.transform;
		CheckPointDetector.forkBody.transform.parent = this.motorbike.transform;
		CheckPointDetector.frontWheel.transform.localPosition = CheckPointDetector.fW;
		CheckPointDetector.rearWheel.transform.localPosition = CheckPointDetector.rW;
		CheckPointDetector.bikeBody.transform.localPosition = CheckPointDetector.bB;
		CheckPointDetector.bikeBody.transform.localRotation = Quaternion.Euler(CheckPointDetector.bBr);
		CheckPointDetector.forkBody.transform.localRotation = Quaternion.Euler(CheckPointDetector.fBr);
		CheckPointDetector.forkBody.transform.localPosition = CheckPointDetector.fB;
		CheckPointDetector.frontWheel.SetActive(false);
		CheckPointDetector.rearWheel.SetActive(false);
		CheckPointDetector.bikeBody.SetActive(false);
		CheckPointDetector.forkBody.SetActive(false);
		// Waits one fixed step so the reparenting settles before the bike is moved.
		yield return new WaitForSeconds(Time.fixedDeltaTime);
		// Velocities are zeroed before the teleport, so the bike does not keep its crash momentum
		// at the respawn point.
		this.motorbike.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
		this.motorbike.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 0f);
		this.motorbike.transform.position = CheckPointDetector.respawnTarget;
		this.motorbike.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		// Reattaches the ragdoll to the bike at the animated rider's position and hides it, so it
		// is ready for the next crash.
		GameButClick.char_ragdoll_main.transform.parent = this.motorbike.transform;
		GameButClick.char_ragdoll_main.transform.position = GameButClick.char_ani.transform.position;
		GameButClick.char_ragdoll_main.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		GameButClick.char_ragdoll_main.SetActive(false);
		// After 0.1 s the animated rider and its Animator are turned back on.
		yield return new WaitForSeconds(0.1f);
		GameButClick.char_ani.SetActive(true);
		GameButClick.char_animator.enabled = true;
		yield return new WaitForSeconds(Time.fixedDeltaTime);
		// Physics on the bike is re-enabled one step later, and only then is killed cleared, so
		// input stays blocked until the bike can move.
		CheckPointDetector.motorBike.isKinematic = false;
		GameButClick.killed = false;
		yield return new WaitForSeconds(Time.fixedDeltaTime);
		yield break;
	}
	
	/// <summary>
	/// Shows or hides the pause panel, dims or restores PauseReplay (alpha 1 or 255) and swaps the
	/// HUD. Time.timeScale 0 stops scaled time and physics, and AudioListener.pause silences audio;
	/// both are restored to 1 and false on resume.
	/// </summary>
	public void setPause(bool isPaused)
	{
		if (isPaused)
		{
			GameButClick.pauseSub.transform.localPosition = new Vector3(0f, 0f, 0f);
			GameObject.Find("PauseReplay").GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
			DisableObj();
			GameButClick.pause = true;
			AudioListener.pause = true;
			Time.timeScale = 0f;
		}
		else
		{
			GameObject.Find("PauseReplay").GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			GameButClick.pauseSub.transform.localPosition = new Vector3(0f, 2000f, 0f);
			EnableObj();
			GameButClick.pause = false;
			AudioListener.pause = false;
			Time.timeScale = 1f;
		}
	}
	
	/// <summary>
	/// In the tutorial, the left tilt and go buttons stay active and are only dimmed to alpha 1,
	/// while all other HUD parts are deactivated in both modes.
	/// </summary>
	private void DisableObj()
	{
		GameButClick.replayBut.SetActive(false);
		GameButClick.PauseBut.SetActive(false);
		if (Application.loadedLevelName != "tutor")
		{
			GameButClick.leftTiltBut.SetActive(false);
			GameButClick.goBut.SetActive(false);
		}
		else
		{
			GameButClick.leftTiltBut.GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
			GameButClick.goBut.GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 1);
		}
		GameButClick.rightTiltBut.SetActive(false);
		GameButClick.stopBut.SetActive(false);
		GameButClick.progressLine.SetActive(false);
	}
	
	/// <summary>
	/// Mirrors DisableObj exactly, so every object hidden or dimmed there is reactivated or
	/// restored to full alpha.
	/// </summary>
	private void EnableObj()
	{
		GameButClick.replayBut.SetActive(true);
		GameButClick.PauseBut.SetActive(true);
		if (Application.loadedLevelName != "tutor")
		{
			GameButClick.leftTiltBut.SetActive(true);
			GameButClick.goBut.SetActive(true);
		}
		else
		{
			GameButClick.leftTiltBut.GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			GameButClick.goBut.GetComponent<UITexture>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		}
		GameButClick.rightTiltBut.SetActive(true);
		GameButClick.stopBut.SetActive(true);
		GameButClick.progressLine.SetActive(true);
	}
	
	/// <summary>
	/// Freezes or resumes the game like setPause, but without moving the pause panel or touching
	/// PauseReplay, and it tracks the shop state in selectshop.
	/// </summary>
	private void setShop(bool isPaused)
	{
		if (isPaused)
		{
			DisableObj();
			GameButClick.pause = true;
			AudioListener.pause = true;
			Time.timeScale = 0f;
			GameButClick.selectshop = true;
		}
		else
		{
			EnableObj();
			GameButClick.pause = false;
			AudioListener.pause = false;
			Time.timeScale = 1f;
			GameButClick.selectshop = false;
		}
	}
}
