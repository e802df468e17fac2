/*
 * Tracks a motorbike's run through a level. Trigger contacts with named scene objects drive
 * checkpoints, coins, nitro boosts, falling props and crowd sounds, and the finish trigger ends
 * the run. Start resets the static race state, finds the UI and bike parts by name, and loads the
 * level's time target and coin total. The start trigger launches the timer coroutine, and the
 * finish trigger sets ended, which stops both the timer and the progress bar updates. After the
 * finish, showResult leads into showStar, which counts one to three stars and passes them to
 * saveData; the trigger handlers rely on references that Start must fill first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CheckPointDetector : MonoBehaviour {

	/// <summary>
	/// Set once an accepted finish trigger fires. This stops timer's loop and freezes
	/// positionIndicator's updates. Static fields persist across scene loads, so Start resets all
	/// of these.
	/// </summary>
	public static bool ended = false;
	public static bool started = false;

	/// <summary>
	/// Starts as the bike's position in Start and is replaced by the position of each checkpoint
	/// the bike passes, CheckPoint1 to CheckPoint6.
	/// </summary>
	public static Vector3 respawnTarget;

	/// <summary>
	/// Counted in ticks of timer. FormatTime reads it as tenths of a second, and showStar compares
	/// it with timeRecord in the same units.
	/// </summary>
	public static int raceTime;
	public static int pickedCoins;

	/// <summary>
	/// World z of the start and finish triggers. positionIndicator maps the bike's z between these
	/// two values onto the progress bar.
	/// </summary>
	private float startCP;
	private float finishCP;
	private GameObject bikeMini;

	private GameObject resultSub;
	private GameObject star1;
	private GameObject star2;
	private GameObject star3;

	private GameObject afterBurner1;
	private GameObject afterBurner2;

	private UILabel timeLabel;
	private UILabel coinsLabel;

	public GameObject progressLine;

	/// <summary>
	/// After any of CheckPoint1 to CheckPoint5 is hit, exactly one of these is true: each handler
	/// sets its own flag and clears the others. CheckPoint6 leaves them unchanged.
	/// </summary>
	public static bool Checkp1 = false;
	public static bool Checkp2 = false;
	public static bool Checkp3 = false;
	public static bool Checkp4 = false;
	public static bool Checkp5 = false;
	
	/// <summary>
	/// raceTime at the moment the matching checkpoint was crossed; zero until then.
	/// </summary>
	public static int TimeCheck1;
	public static int TimeCheck2;
	public static int TimeCheck3;
	public static int TimeCheck4;
	public static int TimeCheck5;

	/// <summary>
	/// Assigned only in the tutorial scene; showTiltHint reads its rotation.
	/// </summary>
	public static GameObject playerMoto;
	/// <summary>
	/// Rigidbody on this object, set in Start; goNitro applies its boost force to it.
	/// </summary>
	public static Rigidbody motorBike;

	public static GameObject frontWheel;
	public static GameObject rearWheel;
	public static GameObject bikeBody;
	public static GameObject forkBody;

	/// <summary>
	/// Local positions of frontWheel, rearWheel, bikeBody and forkBody, taken in Start before those
	/// objects are deactivated.
	/// </summary>
	public static Vector3 fW;
	public static Vector3 rW;
	public static Vector3 bB;
	public static Vector3 fB;

	/// <summary>
	/// Local Euler angles of bikeBody and forkBody, captured alongside the positions above.
	/// </summary>
	public static Vector3 bBr;
	public static Vector3 fBr;

	private GameObject manager;
	/// <summary>
	/// Per-level targets set in Start's switch. A raceTime below timeRecord earns a star, and so
	/// does a pickedCoins that reaches coinsFull. A scene not named in the switch keeps 0 for both,
	/// so its time star cannot be earned and its coin test passes with no coins.
	/// </summary>
	static int timeRecord;
	static int coinsFull;

	public static bool showAn = false;

	public Animator animat;

	/// <summary>
	/// Static events created once by the field initializers. OnCheckpointGain fires for CheckPoint1
	/// to CheckPoint6, and OnFinishCheckpointGain fires only for an accepted finish.
	/// </summary>
	public static UnityEvent OnCheckpointGain = new UnityEvent();
	public static UnityEvent OnFinishCheckpointGain = new UnityEvent();

	/// <summary>
	/// Only the object named MOTORBIKE1, and only outside the menu scene, loads the Manager prefab
	/// from Resources. The copy is renamed because Instantiate appends (Clone) to its name.
	/// </summary>
	void Awake()
	{
		if ((Application.loadedLevelName != "menu") && (gameObject.name == "MOTORBIKE1"))
		{
			manager = Instantiate(Resources.Load("Manager")) as GameObject;
			manager.gameObject.name = "Manager";
		}
	}

	void Start ()
	{
		
		// In the tutorial the bike is looked up by name. If several bikes exist, the last match
		// checked wins, so MOTORBIKE3 beats MOTORBIKE2, which beats MOTORBIKE1.
		if (Application.loadedLevelName == "tutor")
		{
			animat = GameObject.Find ("LeftTiltBut/oval").GetComponent<Animator>();
			if (GameObject.Find("MOTORBIKE1"))
			{
				playerMoto = GameObject.Find ("MOTORBIKE1");
			}
			if (GameObject.Find("MOTORBIKE2"))
			{
				playerMoto = GameObject.Find ("MOTORBIKE2");
			}
			if (GameObject.Find("MOTORBIKE3"))
			{
				playerMoto = GameObject.Find ("MOTORBIKE3");
			}
		}
		// Static values survive scene reloads, so every flag, counter and checkpoint time is reset
		// here at the start of each run.
		showAn = false;

		started = false;
		
		motorBike = GetComponent<Rigidbody> ();

		// GameObject.Find only returns active objects. The parts must therefore be found and their
		// transforms recorded before SetActive(false); afterwards only these stored references
		// reach them.
		frontWheel = GameObject.Find ("FrontWheelBody");
		rearWheel = GameObject.Find ("RearWheelBody");
		bikeBody = GameObject.Find ("BikeBody");
		forkBody = GameObject.Find ("ForkBody");

		fW = frontWheel.transform.localPosition;
		rW = rearWheel.transform.localPosition;
		bB = bikeBody.transform.localPosition;
		fB = forkBody.transform.localPosition;

		bBr = bikeBody.transform.localEulerAngles;
		fBr = forkBody.transform.localEulerAngles;

		frontWheel.SetActive (false);
		rearWheel.SetActive (false);
		bikeBody.SetActive (false);
		forkBody.SetActive (false);

		// The afterburners follow the same order: find first, then deactivate, because goNitro
		// later reactivates them through these fields.
		afterBurner1 = GameObject.Find ("Afterburner1");
		afterBurner2 = GameObject.Find ("Afterburner2");

		afterBurner1.SetActive (false);
		afterBurner2.SetActive (false);

		respawnTarget = transform.position;

		TimeCheck1 = 0;
		TimeCheck2 = 0;
		TimeCheck3 = 0;
		TimeCheck4 = 0;
		TimeCheck5 = 0;

		Checkp1 = false;
		Checkp2 = false;
		Checkp3 = false;
		Checkp4 = false;
		Checkp5 = false;

		raceTime = 0;
		timeRecord = 0;
		pickedCoins = 0;
		coinsFull = 0;

		ended = false;

		bikeMini = GameObject.Find ("BikeMini");
		
		// Only the triggers' z values are used, so the progress bar works only when the track runs
		// along z with the finish at a larger z than the start. Otherwise positionIndicator's
		// range test never passes.
		startCP = GameObject.Find ("StartCheckPoint").transform.position.z;
		finishCP = GameObject.Find ("FinishCheckPoint").transform.position.z;

		// Runs for the life of this component and ticks every 0.1 s of scaled time.
		StartCoroutine (positionIndicator());

		timeLabel = GameObject.Find ("TimeLabel").GetComponent<UILabel>();
		resultSub = GameObject.Find ("ResultSub");
		star1 = GameObject.Find ("Star1");
		star2 = GameObject.Find ("Star2");
		star3 = GameObject.Find ("Star3");
		// Stars start at zero scale, which hides them; showStar tweens each earned star to scale
		// 1.
		star1.transform.localScale = star2.transform.localScale = star3.transform.localScale = new Vector3 (0, 0, 0);
		resultSub.SetActive (false);
		coinsLabel = GameObject.Find ("CoinsLabel").GetComponent<UILabel>();
		// Alpha 0 hides the coin counter until the first coin, when coinsLabelFade shows it.
		coinsLabel.color = new Color (0, 1, 0, 0);

		// Targets per scene. For example, Sand_location_1 needs a raceTime under 300, which
		// FormatTime shows as 00:30:00, plus at least 15 coins for the coin star.
		switch (Application.loadedLevelName)
		{
		case "Sand_location_1":
			timeRecord = 300;
			coinsFull = 15;
			break;
		case "Sand_location_2":
			timeRecord = 350;
			coinsFull = 20;
			break;
		case "Sand_location_3":
			timeRecord = 500;
			coinsFull = 16;
			break;
		case "Sand_location_4":
			timeRecord = 510;
			coinsFull = 17;
			break;
		case "Sand_location_5":
			timeRecord = 1005;
			coinsFull = 26;
			break;



		case "Forest_location_1":
			timeRecord = 605;
			coinsFull = 20;
			break;
		case "Forest_location_2":
			timeRecord = 900;
			coinsFull = 22;
			break;
		case "Forest_location_3":
			timeRecord = 400;
			coinsFull = 23;
			break;
		case "Forest_location_4":
			timeRecord = 500;
			coinsFull = 25;
			break;
		case "Forest_location_5":
			timeRecord = 150;
			coinsFull = 13;
			break;



		case "City_location_1":
			timeRecord = 600;
			coinsFull = 27;
			break;
		case "City_location_2":
			timeRecord = 900;
			coinsFull = 26;
			break;
		case "City_location_3":
			timeRecord = 1200;
			coinsFull = 34;
			break;
		case "City_location_4":
			timeRecord = 1100;
			coinsFull = 23;
			break;
		case "City_location_5":
			timeRecord = 1200;
			coinsFull = 25;
			break;
		case "tutor":
			timeRecord = 150;
			coinsFull = 2;
			break;
		}
		print ("START");
	}
	
	/// <summary>
	/// Runs every 0.1 s while the bike's z lies between startCP and finishCP and the run has not
	/// ended. It maps progress onto a 490-unit bar. Example: with startCP 100, finishCP 1100 and z
	/// 350, posZ is 490·250/1000 = 122.5 and fillAmount is 0.25.
	/// </summary>
	IEnumerator positionIndicator()
	{
		while (true)
		{
			float myZ = transform.position.z;
			if ((myZ >= startCP) && (myZ <= finishCP) && !ended)
			{
				float posZ = 490 *(myZ - startCP) / (finishCP - startCP);
				progressLine.GetComponent<UITexture>().fillAmount = posZ / 490;
				// Cancelling the previous tween on bikeMini first keeps the 0.1 s moves from
				// piling up on each other.
				LeanTween.cancel (bikeMini);
				LeanTween.moveLocalX (bikeMini, posZ, 0.1f);
				// The clock label is refreshed on the same tick, so it also stops changing once
				// ended is set or the bike leaves the range.
				timeLabel.text = FormatTime(raceTime);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Hides the in-race controls and the progress line once the finish is reached.
	/// </summary>
	public void ButtonDisable()
	{
		GameObject.Find ("ReplayBut").SetActive (false);
		GameObject.Find ("PauseBut").SetActive (false);
		GameObject.Find ("LeftTiltBut").SetActive (false);
		GameObject.Find ("RightTiltBut").SetActive (false);
		GameObject.Find ("GoBut").SetActive (false);
		GameObject.Find ("StopBut").SetActive (false);
		GameObject.Find ("ProgressLine").SetActive (false);
		// Hiding the buttons does not change these static input flags, so they are cleared here as
		// well.
		GameButClick.go = false;
		GameButClick.stop = false;
		BikeTilt.left = false;
		BikeTilt.right = false;
	}

	/// <summary>
	/// Waits 2 s of scaled time after the finish, shows the result panel and picks a praise word,
	/// then hands off to showStar.
	/// </summary>
	IEnumerator showResult()
	{
		yield return new WaitForSeconds (2f);
		resultSub.SetActive (true);

		// Random.Range with int arguments excludes the upper bound, so praise is 1 to 5 and every
		// value has a case.
		int praise = Random.Range (1, 6);

		switch (praise)
		{
		case 1:
			GameObject.Find ("PreciousLabel").GetComponent<UILabel> ().text = Words.super + "!";
			break;
		case 2:
			GameObject.Find ("PreciousLabel").GetComponent<UILabel> ().text = Words.excellent + "!";
			break;
		case 3:
			GameObject.Find ("PreciousLabel").GetComponent<UILabel> ().text = Words.well_done + "!";
			break;
		case 4:
			GameObject.Find ("PreciousLabel").GetComponent<UILabel> ().text = Words.fantastic + "!";
			break;
		case 5:
			GameObject.Find ("PreciousLabel").GetComponent<UILabel> ().text = Words.master + "!";
			break;
		}

		StartCoroutine (showStar ());
	}

	/// <summary>
	/// Dispatches on the other collider's object name, so scene objects must carry these exact
	/// names; any other name does nothing. Most handlers disable the collider or remove the object,
	/// so each pickup or checkpoint fires once.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		switch (col.name)
		{
		case "Nitro":
			StartCoroutine (goNitro(col.gameObject));
			break;
		case "Coin":
			// The coin is destroyed before it is counted. The label then shows Words.coins
			// followed by the count over coinsFull, such as 3/15.
			Destroy (col.gameObject);
			pickedCoins++;
			coinsLabel.text = Words.coins + " " + pickedCoins.ToString () + "/" + coinsFull.ToString ();
			StartCoroutine (coinsLabelFade ());
			SoundPlay.instance.playCoin ();
			break;
		case "StartCheckPoint":
			// Disabling the start trigger keeps a second pass from starting another timer
			// coroutine, which would make raceTime count twice as fast.
			started = true;
			col.enabled = false;
			StartCoroutine (timer());
			break;
		case "FinishCheckPoint":
			// A finish reached while GameButClick.killed is set is ignored and its trigger stays
			// enabled, so a later pass can still finish the run.
			if (!GameButClick.killed)
			{
				col.enabled = false;
				ended = true;
				if (OnFinishCheckpointGain != null)
				{
					OnFinishCheckpointGain.Invoke();
				}
				ButtonDisable();
				StartCoroutine(showResult());
				// A Color32 alpha of 1 out of 255 leaves the PauseReplay texture almost fully
				// transparent.
				GameObject.Find ("PauseReplay").GetComponent<UITexture> ().color = new Color32 (255, 255, 255, 1);
				if (Application.loadedLevelName == "tutor")
				{
					// Finishing the tutorial stores FirstStart as 1 in PlayerPrefs.
					PlayerPrefs.SetInt("FirstStart", 1);
				}
				AnalyticsEvent.Send (Application.loadedLevelName + "_ended");
			}
			break;
		case "CheckPoint1":
			// Each numbered checkpoint swaps its prog marker to the Oval2 sprite and moves
			// respawnTarget to itself. It also records raceTime and makes its own Checkp flag the
			// only one set.
			if (OnCheckpointGain != null)
			{
				OnCheckpointGain.Invoke();
			}
			GameObject.Find ("prog1").GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Oval2");
			col.enabled = false;
			respawnTarget = col.gameObject.transform.position;
			SoundPlay.instance.playCheckpoint ();
			TimeCheck1 = raceTime;
			Checkp1 = true;
			Checkp2 = false;
			Checkp3 = false;
			Checkp4 = false;
			Checkp5 = false;
			AnalyticsEvent.Send (Application.loadedLevelName + "_check1");
			break;
		case "CheckPoint2":
			if (OnCheckpointGain != null)
			{
				OnCheckpointGain.Invoke();
			}
			GameObject.Find ("prog2").GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Oval2");
			col.enabled = false;
			respawnTarget = col.gameObject.transform.position;
			// The tutorial freezes time here. showTiltHint waits in real time, because scaled waits
			// would never finish while timeScale is 0.
			if (Application.loadedLevelName == "tutor")
			{
				StartCoroutine(showTiltHint());
				Time.timeScale = 0;
			}
			SoundPlay.instance.playCheckpoint ();
			TimeCheck2 = raceTime;
			Checkp1 = false;
			Checkp2 = true;
			Checkp3 = false;
			Checkp4 = false;
			Checkp5 = false;
			AnalyticsEvent.Send (Application.loadedLevelName + "_check2");
			break;
		case "CheckPoint3":
			if (OnCheckpointGain != null)
			{
				OnCheckpointGain.Invoke();
			}
			GameObject.Find ("prog3").GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Oval2");
			col.enabled = false;
			respawnTarget = col.gameObject.transform.position;
			SoundPlay.instance.playCheckpoint ();
			TimeCheck3 = raceTime;
			Checkp1 = false;
			Checkp2 = false;
			Checkp3 = true;
			Checkp4 = false;
			Checkp5 = false;
			AnalyticsEvent.Send (Application.loadedLevelName + "_check3");
			break;
		case "CheckPoint4":
			if (OnCheckpointGain != null)
			{
				OnCheckpointGain.Invoke();
			}
			GameObject.Find ("prog4").GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Oval2");
			col.enabled = false;
			respawnTarget = col.gameObject.transform.position;
			SoundPlay.instance.playCheckpoint ();
			TimeCheck4 = raceTime;
			Checkp1 = false;
			Checkp2 = false;
			Checkp3 = false;
			Checkp4 = true;
			Checkp5 = false;
			AnalyticsEvent.Send (Application.loadedLevelName + "_check4");
			break;
		case "CheckPoint5":
			if (OnCheckpointGain != null)
			{
				OnCheckpointGain.Invoke();
			}
			GameObject.Find ("prog5").GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Oval2");
			col.enabled = false;
			respawnTarget = col.gameObject.transform.position;
			SoundPlay.instance.playCheckpoint ();
			TimeCheck5 = raceTime;
			Checkp1 = false;
			Checkp2 = false;
			Checkp3 = false;
			Checkp4 = false;
			Checkp5 = true;
			AnalyticsEvent.Send (Application.loadedLevelName + "_check5");
			break;
		// CheckPoint6 updates its marker and the respawn point but records no time and leaves the
		// Checkp flags as they were.
		case "CheckPoint6":
			if (OnCheckpointGain != null)
			{
				OnCheckpointGain.Invoke();
			}
			GameObject.Find ("prog6").GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> ("Oval2");
			col.enabled = false;
			respawnTarget = col.gameObject.transform.position;
			SoundPlay.instance.playCheckpoint ();
			break;
		case "FallingDoska":
			// Renaming the object to Falled means later contacts no longer match a case, and its
			// collider is switched off too. The Rigidbody arrives after addBody's delay.
			col.gameObject.name = "Falled";
			col.gameObject.GetComponent<Collider>().enabled = false;
			StartCoroutine (addBody (col.gameObject));
			break;
		case "FallingOpora":
			col.gameObject.name = "Falled";
			col.gameObject.GetComponent<Collider>().enabled = false;
			StartCoroutine (addBody2 (col.gameObject));
			break;
		case "FallingConstr":
			col.gameObject.name = "Falled";
			col.gameObject.GetComponent<Collider>().enabled = false;
			StartCoroutine (addBody3 (col.gameObject));
			break;
		case "FallingBarrel":
			col.gameObject.SetActive(false);
			break;
		case "CheeringPoint":
			// Crowd points switch their collider off and enableCollider turns it back on after 2
			// s, so one pass plays the sound once while the point can still fire again later.
			col.gameObject.GetComponent<Collider>().enabled = false;
			SoundCrowdPlay.instance.playCheering();
			StartCoroutine(enableCollider(col.gameObject));
			break;
		case "LaughPoint":
			col.gameObject.GetComponent<Collider>().enabled = false;
			SoundCrowdPlay.instance.playLaugh();
			StartCoroutine(enableCollider(col.gameObject));
			break;
		case "OhPoint":
			col.gameObject.GetComponent<Collider>().enabled = false;
			SoundCrowdPlay.instance.playOh();
			StartCoroutine(enableCollider(col.gameObject));
			break;
		case "WowPoint":
			col.gameObject.GetComponent<Collider>().enabled = false;
			SoundCrowdPlay.instance.playWow();
			StartCoroutine(enableCollider(col.gameObject));
			// Wow and Yeah points may also add a random voice line through afterWow.
			StartCoroutine(afterWow());
			break;
		case "YeahPoint":
			col.gameObject.GetComponent<Collider>().enabled = false;
			SoundCrowdPlay.instance.playYeah();
			StartCoroutine(enableCollider(col.gameObject));
			StartCoroutine(afterWow());
			break;
		case "FinishYeahPoint":
			col.gameObject.GetComponent<Collider>().enabled = false;
			SoundCrowdPlay.instance.playYeah();
			StartCoroutine(enableCollider(col.gameObject));
			break;
		}
	}

	/// <summary>
	/// Highlights the tilt button on the side given by the sign of the bike rotation's quaternion
	/// x. It then disables GoBut, darkens the temno overlay over 0.35 s and enables StopBut. If x
	/// is exactly 0, neither tilt button is highlighted.
	/// </summary>
	IEnumerator showTiltHint()
	{
		yield return new WaitForSecondsRealtime(0.1f);
		if (playerMoto.transform.rotation.x > 0)
		{
			GameObject.Find("LeftTiltBut").GetComponent<BoxCollider>().enabled = true;
			GameObject.Find("LeftTiltBut/oval").GetComponent<TweenScale>().enabled = true;
			GameObject.Find("LeftTiltBut/oval").GetComponent<TweenAlpha>().enabled = true;
			// A depth of 151 places the highlighted button's widget above widgets with lower
			// depth.
			GameObject.Find("LeftTiltBut").GetComponent<UIWidget>().depth = 151;
		}
		else if (playerMoto.transform.rotation.x < 0)
		{	
			GameObject.Find("RightTiltBut").GetComponent<BoxCollider>().enabled = true;
			GameObject.Find("RightTiltBut/oval").GetComponent<TweenScale>().enabled = true;
			GameObject.Find("RightTiltBut/oval").GetComponent<TweenAlpha>().enabled = true;
			GameObject.Find("RightTiltBut").GetComponent<UIWidget>().depth = 151;
		}
		GameObject.Find("GoBut").GetComponent<BoxCollider>().enabled = false;
		// ignoreTimeScale lets this tween play while the tutorial has timeScale at 0.
		TweenColor.Begin(GameObject.Find("temno"), 0.35f, new Color32(0, 0, 0, 175)).ignoreTimeScale = true;
		yield return new WaitForSecondsRealtime(0.35f);
		GameObject.Find("StopBut").GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Waits 0.5 to 1 s. Then r, from 1 to 7 because the int upper bound is excluded, plays a voice
	/// only for 1, 4 or 7, so about three passes in seven get a line.
	/// </summary>
	IEnumerator afterWow()
	{
		float delay = Random.Range (0.5f, 1);
		int r = Random.Range (1, 8);
		yield return new WaitForSeconds (delay);
		switch (r)
		{
		case 1:
			SoundVoice.instance.playEheheh();
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			SoundVoice.instance.playOhohoh();
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			SoundVoice.instance.playYohoo();
			break;
		}
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Turns the crowd point's collider back on after 2 s of scaled time.
	/// </summary>
	IEnumerator enableCollider(GameObject cldr)
	{
		yield return new WaitForSeconds (2f);
		cldr.gameObject.GetComponent<Collider>().enabled = true;
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// The three addBody variants differ only in delay, mass and constraints. This one uses 0.7 s
	/// and mass 1000; addBody2 uses 0.1 s and 100000; addBody3 uses 0.5 s and 10000. Adding the
	/// Rigidbody hands the prop over to physics from that moment.
	/// </summary>
	IEnumerator addBody(GameObject obj)
	{
		yield return new WaitForSeconds (0.7f);
		obj.gameObject.AddComponent<Rigidbody>();
		obj.GetComponent<Rigidbody>().mass = 1000;
		obj.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		yield return new WaitForSeconds(0.1f);
	}

	IEnumerator addBody2(GameObject obj)
	{
		yield return new WaitForSeconds (0.1f);
		obj.gameObject.AddComponent<Rigidbody>();
		obj.GetComponent<Rigidbody>().mass = 100000;
		// FreezeRotation locks all three rotation axes and X position is frozen as well, so this
		// prop can move only in y and z.
		obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
		obj.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		yield return new WaitForSeconds(0.1f);
	}

	IEnumerator addBody3(GameObject obj)
	{
		yield return new WaitForSeconds (0.5f);
		obj.gameObject.AddComponent<Rigidbody>();
		obj.GetComponent<Rigidbody>().mass = 10000;
		obj.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Increments raceTime every 0.09 s of scaled time while the run has started, has not ended and
	/// GameButClick.killed is not set. The loop exits once ended is true. While Time.timeScale is
	/// 0, the scaled wait does not finish, so no ticks are counted.
	/// </summary>
	IEnumerator timer()
	{
		do
		{
			yield return new WaitForSeconds(0.09f);
			if (!GameButClick.killed && started && !ended)
			{
				raceTime++;
			}
		} while (!ended);
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Treats time as tenths of a second. For 1234, 1234/600 gives 2 minutes and (1234 % 600)/10 =
	/// 34/10 gives 3 seconds, leaving 4 tenths. The result prints as 02:03:40 because the last
	/// field is tenths times 10.
	/// </summary>
	string FormatTime(int time)
	{
		int minutes = time / 600;
		int seconds = (time % 600) / 10;
		int millis = time % 10;
		return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, millis*10);
	}

	/// <summary>
	/// The first star is always revealed. starsCount gains one for a raceTime below timeRecord and
	/// one for a pickedCoins at or above coinsFull.
	/// </summary>
	IEnumerator showStar()
	{
		GameObject nextBut = GameObject.Find ("NextBut");
		nextBut.SetActive (true);

		float starDelay = 0.3f;
		float mainDelay = 0.5f;
		int starsCount = 1;

		yield return new WaitForSeconds (0.3f);
		LeanTween.scale (star1, new Vector3 (1, 1, 1), starDelay);
		SoundPlay.instance.playStar1 ();
		if (raceTime < timeRecord)
		{
			starsCount++;
		}
		if (pickedCoins >= coinsFull)
		{
			starsCount++;
		}
		// && binds tighter than ||, so this reads as (two stars and time beaten) or three stars.
		// With only the time target met, star2 appears here. With only the coins met and
		// pickedCoins equal to coinsFull, star2 appears in the next block. With both met, star2
		// appears here and star3 below.
		if ((starsCount == 2) && (raceTime < timeRecord) || (starsCount == 3))
		{
			yield return new WaitForSeconds (mainDelay);
			LeanTween.scale (star2, new Vector3 (1, 1, 1), starDelay);
			SoundPlay.instance.playStar2 ();
			nextBut.SetActive (true);
		}
		if ((starsCount == 2) && (pickedCoins == coinsFull))
		{
			yield return new WaitForSeconds (mainDelay);
			LeanTween.scale (star2, new Vector3 (1, 1, 1), starDelay);
			SoundPlay.instance.playStar2 ();
			nextBut.SetActive(true);
		}
		else if (starsCount == 3)
		{
			yield return new WaitForSeconds (mainDelay);
			LeanTween.scale (star3, new Vector3 (1, 1, 1), starDelay);
			SoundPlay.instance.playStar3 ();
			nextBut.SetActive (true);
		}

		// Each button's TweenScale is enabled only when both the object and its component are
		// found.
		if (GameObject.Find ("ExitBut")&&GameObject.Find ("ExitBut").GetComponent<TweenScale>())
		{
			GameObject.Find ("ExitBut").GetComponent<TweenScale> ().enabled = true;
		}
		if (GameObject.Find ("RetryBut")&&GameObject.Find ("RetryBut").GetComponent<TweenScale>())
		{
			GameObject.Find ("RetryBut").GetComponent<TweenScale> ().enabled = true;
		}
		if (GameObject.Find ("NextBut")&&GameObject.Find ("NextBut").GetComponent<TweenScale>())
		{
			GameObject.Find ("NextBut").GetComponent<TweenScale> ().enabled = true;
		}

		// Stars are saved only after the reveal delays above. Leaving the scene earlier destroys
		// this component, which stops the coroutine before saveData runs.
		saveData (starsCount);

		// The analytics names map the three locations to 1, 2 and 3 and add the level number; for
		// example, Forest_location_4 sends complete_2-4.
		if (Application.loadedLevelName == "Sand_location_1")
		{
			AnalyticsEvent.Send("complete_1-1");
		}
		if (Application.loadedLevelName == "Sand_location_2")
		{
			AnalyticsEvent.Send("complete_1-2");
		}
		if (Application.loadedLevelName == "Sand_location_3")
		{
			AnalyticsEvent.Send("complete_1-3");
		}
		if (Application.loadedLevelName == "Sand_location_4")
		{
			AnalyticsEvent.Send("complete_1-4");
		}
		if (Application.loadedLevelName == "Sand_location_5")
		{
			AnalyticsEvent.Send("complete_1-5");
		}

		if (Application.loadedLevelName == "Forest_location_1")
		{
			AnalyticsEvent.Send("complete_2-1");
		}
		if (Application.loadedLevelName == "Forest_location_2")
		{
			AnalyticsEvent.Send("complete_2-2");
		}
		if (Application.loadedLevelName == "Forest_location_3")
		{
			AnalyticsEvent.Send("complete_2-3");
		}
		if (Application.loadedLevelName == "Forest_location_4")
		{
			AnalyticsEvent.Send("complete_2-4");
		}
		if (Application.loadedLevelName == "Forest_location_5")
		{
			AnalyticsEvent.Send("complete_2-5");
		}

		if (Application.loadedLevelName == "City_location_1")
		{
			AnalyticsEvent.Send("complete_3-1");
		}
		if (Application.loadedLevelName == "City_location_2")
		{
			AnalyticsEvent.Send("complete_3-2");
		}
		if (Application.loadedLevelName == "City_location_3")
		{
			AnalyticsEvent.Send("complete_3-3");
		}
		if (Application.loadedLevelName == "City_location_4")
		{
			AnalyticsEvent.Send("complete_3-4");
		}
		if (Application.loadedLevelName == "City_location_5")
		{
			AnalyticsEvent.Send("complete_3-5");
		}

		if (Application.loadedLevelName == "tutor")
		{
			AnalyticsEvent.Send("complete_tutor");
		}

		AdDelayCounter.RefreshTimer(false);
		AMEvents.Ad.Interstitial.ShowInterstitial ();
	}

	/// <summary>
	/// Shows the counter in opaque yellow, waits 1.5 s, then fades the alpha in 31 steps from
	/// 30·0.033 = 0.99 down to 0. The fade runs only if alpha is still above 0.95 when the wait
	/// ends, so a call whose label another fade has already dimmed skips its own fade.
	/// </summary>
	IEnumerator coinsLabelFade()
	{
		coinsLabel.color = new Color (1, 1, 0, 1);
		yield return new WaitForSeconds (1.5f);
		if (coinsLabel.color.a > 0.95f)
		{
			int i = 30;
			while (i > -1)
			{
				coinsLabel.color = new Color (1, 1, 0, i * 0.033f);
				yield return new WaitForSeconds (0.005f);
				i--;
			}
		}
	}
	
	/// <summary>
	/// Attaches the nitro pickup to the bike at a fixed local pose, turns both afterburners on and
	/// pushes the bike repeatedly with a 50000 force in the y–z plane, aimed by the bike's z Euler
	/// angle. Afterwards the pickup is detached and given a mass-10 Rigidbody and a solid collider,
	/// then destroyed 1.5 s later.
	/// </summary>
	IEnumerator goNitro(GameObject obj)
	{
		float force = 50000;
		obj.GetComponent<Animation> ().Stop ();
		// The collider stays off while the pickup is attached, so it neither triggers nor collides
		// during the boost.
		obj.GetComponent<Collider>().enabled = false;
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3 (0, 0.6f, -1.11f);
		obj.transform.localRotation = Quaternion.Euler (new Vector3 (90, -195, -180));
		afterBurner1.SetActive (true);
		afterBurner2.SetActive (true);
		SoundPlay.instance.playNitro();
		// i runs from 1 to 29, giving 29 pushes about 0.045 s apart, and the voice line plays on
		// the tenth push.
		for (int i = 1; i < 30; i ++)
		{
			motorBike.AddForce (new Vector3 (0, force*Mathf.Sin (motorBike.transform.eulerAngles.z - 0.5f), force*Mathf.Cos (motorBike.transform.eulerAngles.z - 0.5f)));
			if (i == 10)
			{
				SoundVoice.instance.playYohoo();
			}
			yield return new WaitForSeconds (0.045f);
		}
		afterBurner1.SetActive (false);
		afterBurner2.SetActive (false);
		// The Nitro_old name no longer matches the Nitro case, so touching the dropped pickup
		// cannot start another boost.
		obj.gameObject.name = "Nitro_old";
		obj.transform.parent = null;
		obj.AddComponent<Rigidbody>();
		obj.GetComponent<Rigidbody>().mass = 10;
		obj.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		obj.GetComponent<Collider>().enabled = true;
		obj.GetComponent<Collider>().isTrigger = false;
		yield return new WaitForSeconds (1.5f);
		Destroy (obj);
	}

	/// <summary>
	/// For each scene, passes Shop.Set the keys for stars 1 up to starsCount plus the next level's
	/// key, and sets MenuButClick.location and MenuCameraLook.cameraMode. A starsCount outside 1 to
	/// 3 sets no keys. A scene not listed, such as tutor, changes nothing at all.
	/// </summary>
	private void saveData(int starsCount)
	{
		switch (Application.loadedLevelName)
		{
		case "Sand_location_1":
			MenuButClick.location = 1;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level1DesertStar1");
				Shop.Set ("level2Desert");
				break;
			case 2:
				Shop.Set ("level1DesertStar1");
				Shop.Set ("level1DesertStar2");
				Shop.Set ("level2Desert");
				break;
			case 3:
				Shop.Set ("level1DesertStar1");
				Shop.Set ("level1DesertStar2");
				Shop.Set ("level1DesertStar3");
				Shop.Set ("level2Desert");
				break;
			}
			break;
		case "Sand_location_2":
			MenuButClick.location = 1;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level2DesertStar1");
				Shop.Set ("level3Desert");
				break;
			case 2:
				Shop.Set ("level2DesertStar1");
				Shop.Set ("level2DesertStar2");
				Shop.Set ("level3Desert");
				break;
			case 3:
				Shop.Set ("level2DesertStar1");
				Shop.Set ("level2DesertStar2");
				Shop.Set ("level2DesertStar3");
				Shop.Set ("level3Desert");
				break;
			}
			break;
		case "Sand_location_3":
			MenuButClick.location = 1;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
                Shop.Set ("level3DesertStar1");
				Shop.Set ("level4Desert");
				break;
			case 2:
				Shop.Set ("level3DesertStar1");
				Shop.Set ("level3DesertStar2");
				Shop.Set ("level4Desert");
				break;
			case 3:
				Shop.Set ("level3DesertStar1");
				Shop.Set ("level3DesertStar2");
				Shop.Set ("level3DesertStar3");
				Shop.Set ("level4Desert");
				break;
			}
			break;
		case "Sand_location_4":
			MenuButClick.location = 1;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level4DesertStar1");
				Shop.Set ("level5Desert");
				break;
			case 2:
				Shop.Set ("level4DesertStar1");
				Shop.Set ("level4DesertStar2");
				Shop.Set ("level5Desert");
				break;
			case 3:
				Shop.Set ("level4DesertStar1");
				Shop.Set ("level4DesertStar2");
				Shop.Set ("level4DesertStar3");
				Shop.Set ("level5Desert");
				break;
			}
			break;
		// The fifth level of a location also passes the next location's key, forest here, and
		// picks cameraMode 2 instead of 3 for two or three stars.
		case "Sand_location_5":
			MenuButClick.location = 1;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level5DesertStar1");
				Shop.Set ("level1Forest");
				Shop.Set ("forest");
				MenuCameraLook.cameraMode = 3;
				break;
			case 2:
				Shop.Set ("level5DesertStar1");
				Shop.Set ("level5DesertStar2");
				Shop.Set ("level1Forest");
				Shop.Set ("forest");
				MenuCameraLook.cameraMode = 2;
				break;
			case 3:
				Shop.Set ("level5DesertStar1");
				Shop.Set ("level5DesertStar2");
				Shop.Set ("level5DesertStar3");
				Shop.Set ("level1Forest");
				Shop.Set ("forest");
				MenuCameraLook.cameraMode = 2;
				break;
			}
			break;


		case "Forest_location_1":
			MenuButClick.location = 2;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level1ForestStar1");
				Shop.Set ("level2Forest");
				break;
			case 2:
				Shop.Set ("level1ForestStar1");
				Shop.Set ("level1ForestStar2");
				Shop.Set ("level2Forest");
				break;
			case 3:
				Shop.Set ("level1ForestStar1");
				Shop.Set ("level1ForestStar2");
				Shop.Set ("level1ForestStar3");
				Shop.Set ("level2Forest");
				break;
			}
			break;
		case "Forest_location_2":
			MenuButClick.location = 2;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level2ForestStar1");
				Shop.Set ("level3Forest");
				break;
			case 2:
				Shop.Set ("level2ForestStar1");
				Shop.Set ("level2ForestStar2");
				Shop.Set ("level3Forest");
				break;
			case 3:
				Shop.Set ("level2ForestStar1");
				Shop.Set ("level2ForestStar2");
				Shop.Set ("level2ForestStar3");
				Shop.Set ("level3Forest");
				break;
			}
			break;
		case "Forest_location_3":
			MenuButClick.location = 2;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level3ForestStar1");
				Shop.Set ("level4Forest");
				break;
			case 2:
				Shop.Set ("level3ForestStar1");
				Shop.Set ("level3ForestStar2");
				Shop.Set ("level4Forest");
				break;
			case 3:
				Shop.Set ("level3ForestStar1");
				Shop.Set ("level3ForestStar2");
				Shop.Set ("level3ForestStar3");
				Shop.Set ("level4Forest");
				break;
			}
			break;
		case "Forest_location_4":
			MenuButClick.location = 2;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level4ForestStar1");
				Shop.Set ("level5Forest");
				break;
			case 2:
				Shop.Set ("level4ForestStar1");
				Shop.Set ("level4ForestStar2");
				Shop.Set ("level5Forest");
				break;
			case 3:
				Shop.Set ("level4ForestStar1");
				Shop.Set ("level4ForestStar2");
				Shop.Set ("level4ForestStar3");
				Shop.Set ("level5Forest");
				break;
			}
			break;
		// Same pattern as Sand_location_5, with city as the next location's key.
		case "Forest_location_5":
			MenuButClick.location = 2;
			switch (starsCount)
			{
			case 1:
				MenuCameraLook.cameraMode = 3;
				Shop.Set ("level5ForestStar1");
				Shop.Set ("level1City");
				Shop.Set ("city");
				break;
			case 2:
				MenuCameraLook.cameraMode = 2;
				Shop.Set ("level5ForestStar1");
				Shop.Set ("level5ForestStar2");
				Shop.Set ("level1City");
				Shop.Set ("city");
				break;
			case 3:
				MenuCameraLook.cameraMode = 2;
				Shop.Set ("level5ForestStar1");
				Shop.Set ("level5ForestStar2");
				Shop.Set ("level5ForestStar3");
				Shop.Set ("level1City");
				Shop.Set ("city");
				break;
			}
			break;


		case "City_location_1":
			MenuButClick.location = 3;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level1CityStar1");
				Shop.Set ("level2City");
				break;
			case 2:
				Shop.Set ("level1CityStar1");
				Shop.Set ("level1CityStar2");
				Shop.Set ("level2City");
				break;
			case 3:
				Shop.Set ("level1CityStar1");
				Shop.Set ("level1CityStar2");
				Shop.Set ("level1CityStar3");
				Shop.Set ("level2City");
				break;
			}
			break;
		case "City_location_2":
			MenuButClick.location = 3;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level2CityStar1");
				Shop.Set ("level3City");
				break;
			case 2:
				Shop.Set ("level2CityStar1");
				Shop.Set ("level2CityStar2");
				Shop.Set ("level3City");
				break;
			case 3:
				Shop.Set ("level2CityStar1");
				Shop.Set ("level2CityStar2");
				Shop.Set ("level2CityStar3");
				Shop.Set ("level3City");
				break;
			}
			break;
		case "City_location_3":
			MenuButClick.location = 3;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level3CityStar1");
				Shop.Set ("level4City");
				break;
			case 2:
				Shop.Set ("level3CityStar1");
				Shop.Set ("level3CityStar2");
				Shop.Set ("level4City");
				break;
			case 3:
				Shop.Set ("level3CityStar1");
				Shop.Set ("level3CityStar2");
				Shop.Set ("level3CityStar3");
				Shop.Set ("level4City");
				break;
			}
			break;
		case "City_location_4":
			MenuButClick.location = 3;
			MenuCameraLook.cameraMode = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level4CityStar1");
				Shop.Set ("level5City");
				break;
			case 2:
				Shop.Set ("level4CityStar1");
				Shop.Set ("level4CityStar2");
				Shop.Set ("level5City");
				break;
			case 3:
				Shop.Set ("level4CityStar1");
				Shop.Set ("level4CityStar2");
				Shop.Set ("level4CityStar3");
				Shop.Set ("level5City");
				break;
			}
			break;
		// The last city level passes no next-level key, and two or more stars set cameraMode 1.
		case "City_location_5":
			MenuButClick.location = 3;
			switch (starsCount)
			{
			case 1:
				Shop.Set ("level5CityStar1");
				MenuCameraLook.cameraMode = 3;
				break;
			case 2:
				Shop.Set ("level5CityStar1");
				Shop.Set ("level5CityStar2");
				MenuCameraLook.cameraMode = 1;
				break;
			case 3:
				Shop.Set ("level5CityStar1");
				Shop.Set ("level5CityStar2");
				Shop.Set ("level5CityStar3");
				MenuCameraLook.cameraMode = 1;
				break;
			}
			break;
		}
	}
}
