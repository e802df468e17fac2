/*
 * Drives the whole menu from one script attached to many buttons; every Unity callback branches on
 * the GameObject's name, so the behaviour you get depends on which object the component sits on.
 * Static fields carry state between instances: Left/Right change location, LocationSelectSubSub
 * and Level1But's Start draw the track grid for it, a LevelNBut stores levelName, and a character
 * button shows its bike and starts garageOpen, which loads levelName after a timed door and engine
 * sequence. Camera moves are requests written to MenuCameraLook's static current position and
 * target. Each click ends by saving PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class MenuButClick : MonoBehaviour {
	
	/// <summary>
	/// Selected location, kept in 1..3 by LeftBut and RightBut: 1 reads the Desert keys and Sand
	/// scenes, 2 Forest and 3 City. It is static, so it survives scene loads and is shared by every
	/// button instance.
	/// </summary>
	public static int location = 1;
	
	/// <summary>
	/// Reset to 0 in Start and pulsed between 1 and 0 by bikeStart, where it ends at 1.
	/// </summary>
	public static float bikeGo = 0;
	private UILabel locationLabel;
	
	/// <summary>
	/// Filled only on the LeftBut and RightBut instances in Start. Their click handlers read these,
	/// so the fields stay null on every other button.
	/// </summary>
	private GameObject desertLocation;
	private GameObject forestLocation;
	private GameObject cityLocation;
	private GameObject starObj;

	/// <summary>
	/// Lock or play texture of the location now shown; each Left/Right click and LeftBut's Start
	/// point it at that location's lock object.
	/// </summary>
	private UITexture locking;
	
	/// <summary>
	/// Static, so PlayBut's Awake can cache them and a character button, a different instance, can
	/// show one. That works only if PlayBut is in the scene, because no other instance assigns
	/// them.
	/// </summary>
	private static GameObject moto1;
	private static GameObject moto2;
	private static GameObject moto3;
	
	/// <summary>
	/// Static so the LevelNBut that sets it and the character button whose coroutine loads it can
	/// be different instances. Every instance's Start writes the desert track 1 scene into it
	/// again.
	/// </summary>
	private static string levelName;
	
	/// <summary>
	/// Found in Start by every instance, before the name switch. OptionsBut is the one hidden and
	/// shown again by the navigation clicks.
	/// </summary>
	private GameObject ShopButRoot;
	private GameObject ShopBut;
	private GameObject OptionsBut;
	
	/// <summary>
	/// Set to true on the first InternetClose click; nothing in this class sets it back.
	/// </summary>
	public static bool Iclose = false;
	
	/// <summary>
	/// Volume in effect before the last mute, per instance and never saved. It is 0 until that
	/// button has muted once, and that is the case that makes unmute fall back to 0.5.
	/// </summary>
	private float mscPrevPos;
	private float sndPrevPos;
	
	void Awake(){
		// GameObject.Find only returns active objects, so the three bikes must be active when the
		// scene loads; they are hidden here, before any Start, and only a character click shows
		// one again.
		if (this.name == "PlayBut"){
			moto1 = GameObject.Find("MOTORBIKE1");
			moto2 = GameObject.Find("MOTORBIKE2");
			moto3 = GameObject.Find("MOTORBIKE3");
			
			moto1.SetActive(false);
			moto2.SetActive(false);
			moto3.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		// Marks every non-default track, both paid locations and two characters through Shop.Set.
		// These are the keys that the grid and the lock checks later read through Shop.Get.
		if (MBuildParams.unlock){
			Shop.Set("level2Desert");	Shop.Set("level3Desert");	Shop.Set("level4Desert");	Shop.Set("level5Desert");
			Shop.Set("level1Forest");	Shop.Set("level2Forest");	Shop.Set("level3Forest");	Shop.Set("level4Forest");	Shop.Set("level5Forest");
			Shop.Set("level1City");		Shop.Set("level2City");		Shop.Set("level3City");		Shop.Set("level4City");		Shop.Set("level5City");
			
			Shop.Set("forest");	Shop.Set("city");	Shop.Set("Biker");	Shop.Set("Granny");
		}
		
		OptionsBut = GameObject.Find("OptionsBut");
		ShopBut = GameObject.Find("ShopBut");
		ShopButRoot = GameObject.Find("ShopButRoot");
		
		// Time.timeScale and AudioListener.pause are global and outlive a scene load, so the menu
		// restores them and clears bikeGo every time it starts.
		bikeGo = 0;
		Time.timeScale = 1;
		AudioListener.pause = false;
		
		levelName = "Sand_location_1";
		
		// Desert track 1 is written straight to PlayerPrefs as open on every start, whatever the
		// purchase state.
		PlayerPrefs.SetInt("level1Desert", 1);
		
		switch (this.name){
		// Only the Level1But instance draws the grid at scene start, so the five track buttons are
		// set up once, for the location kept in the static field. LocationSelectSubSub repeats the
		// same drawing on click.
		case "Level1But":
			switch (location){
			case 1:{
				// Walks tracks 1..5 and builds object names from the index. For i = 3 it reads
				// "level3Desert", then updates "Level3But", "Level3Star1..3", "Level3StarSub1..3",
				// "Level2Small" and "Level33Small".
				for (int i = 1; i < 6; i++){
					if (Shop.Get("level" + i + "Desert") == 1){
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_active";
						button.GetComponent<Animation>().Play();
						button.GetComponent<Collider>().enabled = true;
						
						for (int j = 1; j < 4; j++){
							// An earned star is shown at full size, otherwise it is shrunk to
							// zero. The StarSub slots appear for every open track. Zero scale
							// hides an object but keeps it active, so GameObject.Find keeps
							// finding it on later refreshes.
							if (Shop.Get("level" + i + "DesertStar" + j) == 1){
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(1, 1, 1);
							}
							else{
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							}
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(1, 1, 1);
						}
						
						// Each connector is written by exactly one track. "Level{i-1}Small"
						// follows track i, so Level1Small depends on track 2, and Level5Small also
						// follows track 5. "Level{i}{i}Small" follows its own track, e.g.
						// Level11Small for track 1.
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(1, 1, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(1, 1, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(1, 1, 1);
					}
					else{
						// A closed track gets the inactive sprite and loses its animation and
						// collider, so it cannot be tapped. All its stars and star slots shrink to
						// zero.
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_unactive";
						button.GetComponent<Animation>().Stop();
						button.GetComponent<Collider>().enabled = false;
						
						for (int j = 1; j < 4; j++){
							GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(0, 0, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(0, 0, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(0, 0, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(0, 0, 1);
					}
				}
				break;
			}
			// Same drawing as the desert case, reading the Forest keys.
			case 2:{
				for (int i = 1; i < 6; i++){
					if (Shop.Get("level" + i + "Forest") == 1){
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_active";
						button.GetComponent<Animation>().Play();
						button.GetComponent<Collider>().enabled = true;
						
						for (int j = 1; j < 4; j++){
							if (Shop.Get("level" + i + "ForestStar" + j) == 1){
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(1, 1, 1);
							}
							else{
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							}
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(1, 1, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(1, 1, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(1, 1, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(1, 1, 1);
					}
					else{
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_unactive";
						button.GetComponent<Animation>().Stop();
						button.GetComponent<Collider>().enabled = false;
						
						for (int j = 1; j < 4; j++){
							GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(0, 0, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(0, 0, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(0, 0, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(0, 0, 1);
					}
				}
				break;
			}
			// Same drawing again, reading the City keys.
			case 3:{
				for (int i = 1; i < 6; i++){
					if (Shop.Get("level" + i + "City") == 1){
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_active";
						button.GetComponent<Animation>().Play();
						button.GetComponent<Collider>().enabled = true;
						
						for (int j = 1; j < 4; j++){
							if (Shop.Get("level" + i + "CityStar" + j) == 1){
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(1, 1, 1);
							}
							else{
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							}
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(1, 1, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(1, 1, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(1, 1, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(1, 1, 1);
					}
					else{
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_unactive";
						button.GetComponent<Animation>().Stop();
						button.GetComponent<Collider>().enabled = false;
						
						for (int j = 1; j < 4; j++){
							GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(0, 0, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(0, 0, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(0, 0, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(0, 0, 1);
					}
				}
				break;
			}
				
				
			}
			
			break;
		// LeftBut caches all three location roots, which its own clicks later centre on, and it
		// shows desert as selected on start, or the forest or city that a finished track left in
		// location.
		case "LeftBut":
		desertLocation = GameObject.Find("Desert");
		forestLocation = GameObject.Find("Forest");
		cityLocation = GameObject.Find("City");
		locking = GameObject.Find("DesertLock").GetComponent<UITexture>();
		
			if (GameObject.Find ("CenterOnChild")) {
				GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn(desertLocation.transform);
			}
			
			locking.mainTexture = Instantiate(Resources.Load("play")) as Texture;
			locking.MakePixelPerfect();
			
			// Desert is treated as always owned, so its lock shows play and takes no taps.
			locking.GetComponent<Collider>().enabled = false;
			if (location > 1){
				if (GameObject.Find ("CenterOnChild")) {
					GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn((location == 2 ? forestLocation : cityLocation).transform);
				}
				locking = GameObject.Find(location == 2 ? "ForestLock" : "CityLock").GetComponent<UITexture>();
				// Any nonzero Shop value counts as owned. The lock's collider is enabled only
				// while the location is not owned, so only a locked location reacts to a tap on
				// its lock.
				bool owned = Shop.Get(location == 2 ? "forest" : "city") != 0;
				locking.mainTexture = Instantiate(Resources.Load(owned ? "play" : "lock")) as Texture;
				locking.MakePixelPerfect();
				
				locking.GetComponent<Collider>().enabled = !owned;
			}
			break;
		// RightBut only caches the roots and the desert lock. Centring and textures on start are
		// left to LeftBut's Start.
		case "RightBut":
			desertLocation = GameObject.Find("Desert");
			forestLocation = GameObject.Find("Forest");
			cityLocation = GameObject.Find("City");
				
			locking = GameObject.Find("DesertLock").GetComponent<UITexture>();
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is handled only by PlayBut, so one press is not seen twice in a frame. On the main
		// camera position it quits the app; anywhere else it returns the camera to the main view.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (this.name == "PlayBut") {
				if (MenuCameraLook.curCamPos == MenuCameraLook.mainCamPos){
					Debug.Log("Quit");
					Application.Quit();
				}
				else{
					// Leaving any sub-view this way re-enables the shop root that PlayBut cached
					// in Start.
					ShopButRoot.SetActive(true);
					MenuCameraLook.curCamPos = MenuCameraLook.mainCamPos;
					MenuCameraLook.curTargetPos = MenuCameraLook.mainTargetPos;
				}
			}
		}
	}
	
	/// <summary>
	/// NGUI sends true on press and false on release. Cancelling first stops a running tween from
	/// fighting the new one. The button shrinks to 0.9 over 0.3 s and grows back to 1 on release.
	/// </summary>
	void OnPress(bool isPressed){
		if (isPressed) {
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 1), 0.3f).setEase(LeanTweenType.easeInOutSine);
		}
		else {
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.3f).setEase(LeanTweenType.easeInOutSine);
		}
	}
	
	/// <summary>
	/// Names that match no case fall through to the save at the end, so every click flushes
	/// PlayerPrefs.
	/// </summary>
	void OnClick () {
		switch(this.name){	
		case "InternetClose":
			AnalyticsEvent.Send("Internet_podl_close"); 
			PurchaseError.instance.CloseMessage(GameObject.Find("Internet"));
			if (!Iclose){
				Iclose = true;
			}
			break;
		case "MusicBut":
			// Three-way toggle. For example, with volume 0.8 a click stores 0.8 and mutes, and the
			// next click restores 0.8. If the volume is already 0 and nothing was stored on this
			// instance, as after a reload, the click turns it on at 0.5. Each branch keeps
			// PlayerPrefs and Navigation.MusicBarStatic in step before calling GetSettings.
			if (PlayerPrefs.GetFloat("musicVolume") != 0){
				mscPrevPos = PlayerPrefs.GetFloat("musicVolume");
				GetComponent<UISprite>().spriteName = "b_music_off";
				PlayerPrefs.SetFloat("musicVolume", 0f);
				Navigation.MusicBarStatic = 0f;
				Navigation.instance.GetSettings();
				
				Debug.Log ("b_music_off");
			}
			else if (mscPrevPos == 0){
				GetComponent<UISprite>().spriteName = "b_music_on";
				PlayerPrefs.SetFloat("musicVolume", 0.5f);
				Navigation.MusicBarStatic = 0.5f;
				Navigation.instance.GetSettings();
				Debug.Log ("b_music_on");
			}
			else{
				GetComponent<UISprite>().spriteName = "b_music_on";
				PlayerPrefs.SetFloat("musicVolume", mscPrevPos);
				Navigation.MusicBarStatic = mscPrevPos;
				Navigation.instance.GetSettings();
				Debug.Log ("b_music_on 2");
			}
			break;
		case "SoundBut":
			// Same three-way toggle as music, using sndPrevPos and SoundBarStatic.
			if (PlayerPrefs.GetFloat("soundVolume") != 0){
				sndPrevPos = PlayerPrefs.GetFloat("soundVolume");
				GetComponent<UISprite>().spriteName = "b_sound_off";
				PlayerPrefs.SetFloat("soundVolume", 0f);
				Navigation.SoundBarStatic = 0f;
				Navigation.instance.GetSettings();
			}
			else if (sndPrevPos == 0){
				GetComponent<UISprite>().spriteName = "b_sound_on";
				PlayerPrefs.SetFloat("soundVolume", 0.5f);
				Navigation.SoundBarStatic = 0.5f;
				Navigation.instance.GetSettings();
			}
			else{
				GetComponent<UISprite>().spriteName = "b_sound_on";
				PlayerPrefs.SetFloat("soundVolume", sndPrevPos);
				Navigation.SoundBarStatic = sndPrevPos;
				Navigation.instance.GetSettings();
			}
			break;
		// Loads the "tutor" scene, not levelName. PlayerPrefs.GetInt returns 0 for a missing key,
		// so a player who never picked a character gets character 3.
		case "PlayBut":
			AnalyticsEvent.Send("tap_play"); 
			PlayerPrefs.SetInt("First", 1);
			
			string level = "tutor"; 
			if (PlayerPrefs.GetInt("character") == 0) { 
				PlayerPrefs.SetInt("character", 3); 
			}
			Application.LoadLevel(level);
			break;
		// Hides OptionsBut while the camera moves to the location carousel. OptBackToMainMenuBut
		// and BackToMainMenuBut show it again.
		case "GameSettingsBut":
			AnalyticsEvent.Send("levels");
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			OptionsBut.SetActive(false);
			MenuCameraLook.curCamPos = MenuCameraLook.locationCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.locationTargetPos;
			break;
		case "OptionsBut":
			AnalyticsEvent.Send("options");
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			OptionsBut.SetActive(false);
			MenuCameraLook.curCamPos = MenuCameraLook.optCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.optTargetPos;
			break;
		// Moves no camera here; it only sends analytics, the ad calls and Navigation's
		// SetSettings.
		case "ShopBut":
			AnalyticsEvent.Send("store_tab");
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			Navigation.instance.SetSettings();
			break;
		// A lock takes taps only while its location is locked (its collider is enabled only then),
		// so these three clicks just record the tap.
		case "DesertLock":
			AnalyticsEvent.Send("menu_hero_open");
			break;
		case "ForestLock":
			AnalyticsEvent.Send("menu_hero_open");
			break;
		case "CityLock":
			AnalyticsEvent.Send("menu_hero_open");
			break;
		// Returning from options also calls SetSettings, after the volume toggles above may have
		// changed values.
		case "OptBackToMainMenuBut":
			AnalyticsEvent.Send("back");
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			OptionsBut.SetActive(true);
			MenuCameraLook.curCamPos = MenuCameraLook.mainCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.mainTargetPos;
			Navigation.instance.SetSettings();
			break;
		// The only way back to the main view that skips the ad calls and leaves OptionsBut as it
		// is.
		case "ShopBackToMainMenuBut":
			AnalyticsEvent.Send("ShopBackToMainMenuBut");
			MenuCameraLook.curCamPos = MenuCameraLook.mainCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.mainTargetPos;
			break;
		case "BackToMainMenuBut":
			AnalyticsEvent.Send("BackToMainMenuBut"); 
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			OptionsBut.SetActive(true);
			MenuCameraLook.curCamPos = MenuCameraLook.mainCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.mainTargetPos;
			break;
		// Moves the camera to the track view, then redraws the five track buttons for the current
		// location with the same rules as Level1But's Start, plus one analytics event per
		// location.
		case "LocationSelectSubSub":
			MenuCameraLook.curCamPos = MenuCameraLook.trackCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.trackTargetPos;
			
			switch (location){
			case 1:{
				AnalyticsEvent.Send("Desert");
				for (int i = 1; i < 6; i++){
					if (Shop.Get("level" + i + "Desert") == 1){
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_active";
						button.GetComponent<Animation>().Play();
						button.GetComponent<Collider>().enabled = true;
						
						for (int j = 1; j < 4; j++){
							if (Shop.Get("level" + i + "DesertStar" + j) == 1){
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(1, 1, 1);
							}
							else{
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							}
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(1, 1, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(1, 1, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(1, 1, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(1, 1, 1);
					}
					else{
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_unactive";
						button.GetComponent<Animation>().Stop();
						button.GetComponent<Collider>().enabled = false;
						
						for (int j = 1; j < 4; j++){
							GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(0, 0, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(0, 0, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(0, 0, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(0, 0, 1);
					}
				}
				break;
			}
			case 2:{
				AnalyticsEvent.Send("Forest");
				for (int i = 1; i < 6; i++){
					if (Shop.Get("level" + i + "Forest") == 1){
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_active";
						button.GetComponent<Animation>().Play();
						button.GetComponent<Collider>().enabled = true;
						
						for (int j = 1; j < 4; j++){
							if (Shop.Get("level" + i + "ForestStar" + j) == 1){
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(1, 1, 1);
							}
							else{
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							}
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(1, 1, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(1, 1, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(1, 1, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(1, 1, 1);
					}
					else{
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_unactive";
						button.GetComponent<Animation>().Stop();
						button.GetComponent<Collider>().enabled = false;
						
						for (int j = 1; j < 4; j++){
							GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(0, 0, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(0, 0, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(0, 0, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(0, 0, 1);
					}
				}
				break;
			}
			case 3:{
				AnalyticsEvent.Send("City");
				for (int i = 1; i < 6; i++){
					if (Shop.Get("level" + i + "City") == 1){
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_active";
						button.GetComponent<Animation>().Play();
						button.GetComponent<Collider>().enabled = true;
						
						for (int j = 1; j < 4; j++){
							if (Shop.Get("level" + i + "CityStar" + j) == 1){
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(1, 1, 1);
							}
							else{
								GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							}
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(1, 1, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(1, 1, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(1, 1, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(1, 1, 1);
					}
					else{
						GameObject button = GameObject.Find("Level" + i + "But");
						button.GetComponent<UISprite>().spriteName = "level_b_level_unactive";
						button.GetComponent<Animation>().Stop();
						button.GetComponent<Collider>().enabled = false;
						
						for (int j = 1; j < 4; j++){
							GameObject.Find("Level" + i + "Star" + j).transform.localScale = new Vector3(0, 0, 1);
							GameObject.Find("Level" + i + "StarSub" + j).transform.localScale = new Vector3(0, 0, 1);
						}
						
						if (i > 1){
							GameObject.Find("Level" + (i - 1) + "Small").transform.localScale = new Vector3(0, 0, 1);
						}
						if (i == 5){
							GameObject.Find("Level5Small").transform.localScale = new Vector3(0, 0, 1);
						}
						GameObject.Find("Level" + i + i + "Small").transform.localScale = new Vector3(0, 0, 1);
					}
				}
				break;
			}
				
				
			}
			break;
		case "BackToLocationMenuBut":
			AnalyticsEvent.Send("BackToLocationMenuBut"); 
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			MenuCameraLook.curCamPos = MenuCameraLook.locationCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.locationTargetPos;
			break;
		case "BackToTrackSelectBut":
			AnalyticsEvent.Send("BackToTrackSelectBut");
			AdDelayCounter.RefreshTimer(false);
			AMEvents.Ad.Interstitial.ShowInterstitial();
			MenuCameraLook.curCamPos = MenuCameraLook.trackCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.trackTargetPos;
			break;
		// Steps left but stops at 1. From 2 it goes to desert; at 1 it stays and re-centres
		// desert. It relies on desertLocation and the other roots cached in this instance's Start.
		case "LeftBut":
			if (location > 1){
				location --;
			}
			switch (location){
			case 1:{
				if (GameObject.Find ("CenterOnChild")) {
					GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn(desertLocation.transform);
				}
				
				locking = GameObject.Find("DesertLock").GetComponent<UITexture>();
				locking.mainTexture = Instantiate(Resources.Load("play")) as Texture;
				locking.MakePixelPerfect();
				
				locking.GetComponent<Collider>().enabled = false;
				break;
			}
			case 2:{
				if (GameObject.Find ("CenterOnChild")) {
					GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn(forestLocation.transform);
				}
				
				// Forest shows play with the collider off when owned, otherwise the lock texture
				// with the collider on so the tap reaches the ForestLock case.
				locking = GameObject.Find("ForestLock").GetComponent<UITexture>();
				
				if (Shop.Get("forest") != 0){
					locking.mainTexture = Instantiate(Resources.Load("play")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = false;
				}
				else{
					locking.mainTexture = Instantiate(Resources.Load("lock")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = true;
				}
				break;
			}
			case 3:{
				if (GameObject.Find ("CenterOnChild")) {
					GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn(cityLocation.transform);
				}
				// Same owned check for the city, on the "city" key.
				locking = GameObject.Find("CityLock").GetComponent<UITexture>();
				
				if (Shop.Get("city") != 0){
					locking.mainTexture = Instantiate(Resources.Load("play")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = false;
				}
				else{
					locking.mainTexture = Instantiate(Resources.Load("lock")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = true;
				}
				break;
			}
			}
			break;
		// Steps right but stops at 3, so a click on city re-centres city and reapplies its lock
		// state.
		case "RightBut":
			if (location < 3){
				location ++;
			}
			// Same three cases as LeftBut. It uses the roots RightBut cached in Start.
			switch (location){
			case 1:{
				if (GameObject.Find ("CenterOnChild")) {
					GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn(desertLocation.transform);
				}
				
				locking = GameObject.Find("DesertLock").GetComponent<UITexture>();
				locking.mainTexture = Instantiate(Resources.Load("play")) as Texture;
				locking.MakePixelPerfect();
				
				locking.GetComponent<Collider>().enabled = false;
				break;
			}
			case 2:{
				if (GameObject.Find ("CenterOnChild")) {
					GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn(forestLocation.transform);
				}
				
				locking = GameObject.Find("ForestLock").GetComponent<UITexture>();
				
				if (Shop.Get("forest") != 0){
					locking.mainTexture = Instantiate(Resources.Load("play")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = false;
				}
				else{
					locking.mainTexture = Instantiate(Resources.Load("lock")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = true;
				}
				break;
			}
			case 3:{
				if (GameObject.Find ("CenterOnChild")) {
					GameObject.Find("CenterOnChild").GetComponent<UICenterOnChild>().CenterOn(cityLocation.transform);
				}
				
				locking = GameObject.Find("CityLock").GetComponent<UITexture>();
				
				if (Shop.Get("city") != 0){
					locking.mainTexture = Instantiate(Resources.Load("play")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = false;
				}
				else{
					locking.mainTexture = Instantiate(Resources.Load("lock")) as Texture;
					locking.MakePixelPerfect();
					
					locking.GetComponent<Collider>().enabled = true;
				}
				break;
			}
			}
			break;
		// Only picks the scene and moves the camera to character selection; the scene loads later,
		// from garageOpen. For example, location 2 with Level1But gives "Forest_location_1". A
		// location outside 1..3 would leave the previous levelName in place.
		case "Level1But":
			AnalyticsEvent.Send("Level1But");
			AdDelayCounter.RefreshTimer(false);
			MenuCameraLook.curCamPos = MenuCameraLook.characterCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterTargetPos;
			switch (location){
			case 1:
			levelName = "Sand_location_1";
				break;
			case 2:
			levelName = "Forest_location_1";
				break;
			case 3:
			levelName = "City_location_1";
				break;
			}
			break;
		// Same pattern: location 3 with Level2But gives "City_location_2".
		case "Level2But":
			AnalyticsEvent.Send("level2");
			AdDelayCounter.RefreshTimer(false);
			MenuCameraLook.curCamPos = MenuCameraLook.characterCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterTargetPos;
			switch (location){
			case 1:
			levelName = "Sand_location_2";
				break;
			case 2:
			levelName = "Forest_location_2";
				break;
			case 3:
			levelName = "City_location_2";
				break;
			}
			break;
		case "Level3But":
			AnalyticsEvent.Send("level3");
			AdDelayCounter.RefreshTimer(false);
			MenuCameraLook.curCamPos = MenuCameraLook.characterCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterTargetPos;
			switch (location){
			case 1:
			levelName = "Sand_location_3";
				break;
			case 2:
			levelName = "Forest_location_3";
				break;
			case 3:
			levelName = "City_location_3";
				break;
			}
			break;
		// Level4But and Level5But move the camera and set levelName like the others, but call no
		// ad timer.
		case "Level4But":
			AnalyticsEvent.Send("level4");
			MenuCameraLook.curCamPos = MenuCameraLook.characterCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterTargetPos;
			switch (location){
			case 1:
			levelName = "Sand_location_4";
				break;
			case 2:
			levelName = "Forest_location_4";
				break;
			case 3:
			levelName = "City_location_4";
				break;
			}
			break;
		case "Level5But":
			AnalyticsEvent.Send("level5");
			MenuCameraLook.curCamPos = MenuCameraLook.characterCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterTargetPos;
			switch (location){
			case 1:
			levelName = "Sand_location_5";
				break;
			case 2:
			levelName = "Forest_location_5";
				break;
			case 3:
			levelName = "City_location_5";
				break;
			}
			break;
		// Each character button stores its own number, Biker 1, Granny 2, Madman 3, shows the
		// matching bike and slows the camera to 0.5 for the drive-out view. The coroutine runs on
		// this button's instance.
		case "BikerBut":
			AnalyticsEvent.Send("choose_biker");
			moto1.SetActive(true);
			PlayerPrefs.SetInt("character", 1);
			MenuCameraLook.curCamPos = MenuCameraLook.characterGoCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterGoTargetPos;
			MenuCameraLook.speed = 0.5f;
			StartCoroutine(garageOpen());
			break;
		case "GrannyBut":
			AnalyticsEvent.Send("choose_grandma");
			moto2.SetActive(true);
			PlayerPrefs.SetInt("character", 2);
			MenuCameraLook.curCamPos = MenuCameraLook.characterGoCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterGoTargetPos;
			MenuCameraLook.speed = 0.5f;
			StartCoroutine(garageOpen());
			break;
		case "MadmanBut":
			AnalyticsEvent.Send("choose_madman");
			moto3.SetActive(true);
			PlayerPrefs.SetInt("character", 3);
			MenuCameraLook.curCamPos = MenuCameraLook.characterGoCamPos;
			MenuCameraLook.curTargetPos = MenuCameraLook.characterGoTargetPos;
			MenuCameraLook.speed = 0.5f;
			StartCoroutine(garageOpen());
			break;
		}
		
		// Reached after every case, so stored choices such as character and volume are written to
		// disk immediately.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Disables every navigation and track collider first, so a second click cannot change
	/// levelName or start another run. Timeline from the click: 0.5 s, door sound and a 2 s door
	/// tween; 1.5 s, bike pulses and engine sound; 3.5 s, camera shift; 6.5 s, levelName loads.
	/// Each named object must exist and be active, because GameObject.Find does not see inactive
	/// ones.
	/// </summary>
	IEnumerator garageOpen(){
		GameObject obj = GameObject.Find("GarageDoor");
		
		GameObject.Find("BikerBut").GetComponent<Collider>().enabled = false;
		GameObject.Find("GrannyBut").GetComponent<Collider>().enabled = false;
		GameObject.Find("MadmanBut").GetComponent<Collider>().enabled = false;
		GameObject.Find("BackToTrackSelectBut").GetComponent<Collider>().enabled = false;
		GameObject.Find("LeftBut").GetComponent<Collider>().enabled = false;
		GameObject.Find("RightBut").GetComponent<Collider>().enabled = false;
		GameObject.Find("LocationSelectSubSub").GetComponent<Collider>().enabled = false;
		GameObject.Find("BackToLocationMenuBut").GetComponent<Collider>().enabled = false;
		GameObject.Find("BackToMainMenuBut").GetComponent<Collider>().enabled = false;
		
		GameObject.Find("Level1But").GetComponent<Collider>().enabled = false;
		GameObject.Find("Level2But").GetComponent<Collider>().enabled = false;
		GameObject.Find("Level3But").GetComponent<Collider>().enabled = false;
		GameObject.Find("Level4But").GetComponent<Collider>().enabled = false;
		GameObject.Find("Level5But").GetComponent<Collider>().enabled = false;
		
		yield return new WaitForSeconds(0.5f);
		
		SoundPlay.instance.playGarage();
		// The door rises to local y 40 while its y scale goes to 0.8, both over 2 s with
		// easeOutSine.
		LeanTween.moveLocalY(obj, 40, 2f).setEase(LeanTweenType.easeOutSine);
		LeanTween.scaleY(obj, 0.8f, 2f).setEase(LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(1f);
		
		// Started on its own so the bike pulses run alongside the remaining waits here.
		StartCoroutine(bikeStart());
		
		SoundPlay.instance.playGaz();
		
		yield return new WaitForSeconds(2f);

		// Offsets the camera goal by −2 on every axis from wherever it currently points. For
		// example, (10, 5, 3) becomes (8, 3, 1).
		MenuCameraLook.curCamPos = new Vector3(MenuCameraLook.curCamPos.x - 2, MenuCameraLook.curCamPos.y - 2f, MenuCameraLook.curCamPos.z - 2);
		
		yield return new WaitForSeconds(3f);
		
		// levelName is the value the last LevelNBut click stored, or the desert track 1 scene that
		// Start set.
		Application.LoadLevel(levelName);
		
		
		yield return new WaitForSeconds(0.01f);
		
	}
	
	/// <summary>
	/// After 0.1 s, for characters 1..3 it plays the voice once and sets bikeGo to 1, 0, 1, 0, 1 at
	/// 0.5 s steps. That is about 2.1 s in all, ending 3.6 s after the click, well before the load.
	/// bikeGo stays 1 until the next menu Start resets it.
	/// </summary>
	IEnumerator bikeStart(){
		yield return new WaitForSeconds (0.1f);
		
		int character = PlayerPrefs.GetInt("character");
		// The character buttons always store 1..3 before this runs, so the pulse sequence plays on
		// every garage run started here.
		if (character >= 1 && character <= 3){
			bikeGo = 1;
			SoundVoice.instance.playChoose();
			yield return new WaitForSeconds (0.5f);
			bikeGo = 0;
			yield return new WaitForSeconds (0.5f);
			bikeGo = 1;
			yield return new WaitForSeconds (0.5f);
			bikeGo = 0;
			yield return new WaitForSeconds (0.5f);
			bikeGo = 1;
		}
	}

}
