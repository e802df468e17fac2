/*
 * Picks the rider from the saved "character" preference and ends the run as a crash when its
 * trigger touches any object whose name is not on an ignore list. Awake finds the ragdoll and
 * Start finds the animated body and its Animator for the same index. A crash swaps the animated
 * body for the ragdoll, detaches and activates the separate bike parts held by CheckPointDetector,
 * moves the bike away and freezes it, then plays the crash sounds. The HUD fade and the lose sound
 * run only before the level has ended. The tutorial gets a replay prompt once instead of the fail
 * event and the lose label.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class CharacterBodyCollision : MonoBehaviour {

	// Переменные для хранения персонажа
	private GameObject char_ragdoll;
	private GameObject char_ani;
	private Animator char_animator;
	
	/// <summary>
	/// Static, read in Awake. Only 1, 2 and 3 select a rider; any other value, including 0 when the
	/// key is absent, leaves char_ragdoll, char_ani and char_animator unassigned.
	/// </summary>
	public static int character;
	
	/// <summary>
	/// Lets the tutorial replay prompt run only once per scene load; a bool starts as false.
	/// </summary>
	private bool OneTime;
	/// <summary>
	/// Static, so its listeners outlive any one instance. It is invoked on a crash outside the
	/// tutorial before the level has ended.
	/// </summary>
	public static UnityEvent OnFail = new UnityEvent();

	// Выбор персонажа при запуске
	void Awake() {
		// GameObject.Find returns only active objects, so the chosen ragdoll must be active when
		// Awake runs.
		character = PlayerPrefs.GetInt ("character");
		switch (character)
		{
		case 1:
			char_ragdoll = GameObject.Find ("BIKER_RAGDOLL");
			break;
		case 2:
			char_ragdoll = GameObject.Find ("BABUSHKA_RAGDOLL");
			break;
		case 3:
			char_ragdoll = GameObject.Find ("TRAVOR_RAGDOLL");
			break;
		}
	}
	
		
	// При старте загружаем тело персонажа его анимацию
	void Start () {
		if (Application.loadedLevelName == "tutor") OneTime = false;
		switch (character)
		{
		case 1:
			char_ani = GameObject.Find ("biker_animated");
			char_animator = char_ani.GetComponent<Animator>();
			break;
		case 2:
			char_ani = GameObject.Find ("babushka_animated");
			char_animator = char_ani.GetComponent<Animator>();
			break;
		case 3:
			char_ani = GameObject.Find ("travor_animated");
			char_animator = char_ani.GetComponent<Animator>();
			break;
		}
	}
		
	/// <summary>
	/// DisableObj hides the whole HUD and moves ReplayBut2 to the origin; EnableObj does the
	/// reverse and moves it to y 2000.
	/// </summary>
	void DisableObj()
	{
		GameButClick.goBut.SetActive (false);
		GameButClick.leftTiltBut.SetActive (false);
		GameButClick.PauseBut.SetActive (false);
		GameButClick.replayBut.SetActive (false);
		GameButClick.rightTiltBut.SetActive (false);
		GameButClick.stopBut.SetActive (false);
		GameButClick.progressLine.SetActive (false);
		GameObject.Find ("ReplayBut2").transform.localPosition = new Vector3(0,0,0);
	}
	
	void EnableObj()
	{
		GameButClick.goBut.SetActive (true);
		GameButClick.leftTiltBut.SetActive (true);
		GameButClick.PauseBut.SetActive (true);
		GameButClick.replayBut.SetActive (true);
		GameButClick.rightTiltBut.SetActive (true);
		GameButClick.stopBut.SetActive (true);
		GameButClick.progressLine.SetActive (true);
		GameObject.Find ("ReplayBut2").transform.localPosition = new Vector3(0,2000,0);
	}

	// Проверка столкновения при обнаружении коллайдера
	void OnTriggerEnter (Collider col)
	{
		// Every name not listed here kills the rider. That includes body parts, bikes, pickups,
		// checkpoints, crowd-sound points, falling props and two bike colliders, so any new pickup
		// or trigger must be added here or touching it will crash the rider.
		if (col.gameObject.name  !="spine" && col.gameObject.name !="head" && col.gameObject.name !="MOTORBIKE1" && col.gameObject.name !="MOTORBIKE2" && col.gameObject.name !="MOTORBIKE3" && col.gameObject.name != "Nitro" && col.gameObject.name != "Nitro_old" && col.gameObject.name != "Coin" && col.gameObject.name != "StartCheckPoint" && col.gameObject.name != "CheckPoint1" && col.gameObject.name != "CheckPoint2" && col.gameObject.name != "CheckPoint3" && col.gameObject.name != "CheckPoint4" && col.gameObject.name != "CheckPoint5" && col.gameObject.name != "CheckPoint6" && col.gameObject.name != "FinishCheckPoint" && col.gameObject.name != "CheeringPoint" && col.gameObject.name != "LaughPoint" && col.gameObject.name != "OhPoint" && col.gameObject.name != "WowPoint" && col.gameObject.name != "YeahPoint" && col.gameObject.name != "FinishYeahPoint" && col.gameObject.name != "FallingDoska" && col.gameObject.name != "FallingOpora" && col.gameObject.name != "FallingConstr" && col.gameObject.name != "BikeCol2" && col.gameObject.name != "ForkCol2")
		{
			// Персонаж убит
			GameButClick.killed = true;
			
			// An alpha of 1 out of 255 makes these buttons almost fully transparent.
			if (CheckPointDetector.ended == false)
			{
				GameObject.Find ("RightTiltBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				GameObject.Find ("LeftTiltBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				GameObject.Find ("StopBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				GameObject.Find ("GoBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				// In the tutorial the fail event and the lose label are skipped; its replay prompt
				// follows below.
				if (Application.loadedLevelName != "tutor")
				{
					if (OnFail != null) OnFail.Invoke();
					GameObject.Find ("LoseLabel1").GetComponent<Animation>().enabled = true;
					GameObject.Find ("LoseLabel1").GetComponent<TweenRotation>().enabled = true;
					GameObject.Find ("LoseLabel1").GetComponent<Animation>().Play ();
				}
				SoundPlay.instance.playLoseLab ();
				GameObject.Find ("ProgressLine").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
			}
			// Sent on every crash, even after the level has ended, e.g. "level3_fail".
			AnalyticsEvent.Send(Application.loadedLevelName + "_fail");
			// Деактивация анимации персонажа
			char_animator.enabled = false;
			
			// Деактивация тела анимированного персонажа
			char_ani.SetActive (false);
			
			// Отсоединение рэкдола от прежнего родителя
			char_ragdoll.transform.parent = null;
			
			// Активация тела рэкдола
			char_ragdoll.SetActive (true);
			
			// Отсоединение тел мотоцикла от прежних родителей
			CheckPointDetector.frontWheel.transform.parent = null;
			CheckPointDetector.rearWheel.transform.parent = null;
			CheckPointDetector.bikeBody.transform.parent = null;
			CheckPointDetector.forkBody.transform.parent = null;
			
			// Активация тел мотоцикла
			CheckPointDetector.frontWheel.SetActive(true);
			CheckPointDetector.rearWheel.SetActive(true);
			CheckPointDetector.bikeBody.SetActive(true);
			CheckPointDetector.forkBody.SetActive(true);
			
			// Звуки крэша
			SoundPlay.instance.playCrash ();
			SoundVoice.instance.playAaa();
			// The integer Range excludes its maximum, so randS is 1 or 2, and the Oh and Laugh
			// sounds are equally likely.
			int randS = UnityEngine.Random.Range(1,3);
                        if (AdDelayCounter.AdReady)
                        {
                            AdDelayCounter.RefreshTimer(true);
                        }
			if(randS == 1)
			{SoundCrowdPlay.instance.playOh ();}
			else
			{SoundCrowdPlay.instance.playLaugh ();}
			// Отправка мотоцикла за пределы экрана
			CheckPointDetector.motorBike.gameObject.transform.position = new Vector3(0f, 1000f, 0f);
			
			// Морозим тело мотоцикла
			CheckPointDetector.motorBike.isKinematic = true;
			
			
			// Если выполняется уровень обучения
			if (Application.loadedLevelName == "tutor" && CheckPointDetector.ended == false && OneTime == false)
			{
				//коллайдер включается
				GameObject.Find ("ReplayBut").GetComponent<BoxCollider>().enabled = true;
				// Depth 151 makes the replay button draw over NGUI widgets of lower depth.
				GameObject.Find ("ReplayBut").GetComponent<UIWidget>().depth = 151;
				// Fades "temno" to black at alpha 175 over 0.35 s; ignoreTimeScale keeps it
				// running even when Time.timeScale is 0.
				TweenColor.Begin (GameObject.Find ("temno"), 0.35f, new Color32(0, 0, 0, 175)).ignoreTimeScale = true;
				// кнопка повтора уровня анимируется
				GameObject.Find ("ReplayBut/kvad").GetComponent<Animation>().Play ();
				AnalyticsEvent.Send("fail_tutor");
				// Later crashes in the same tutorial load neither repeat the prompt nor send
				// "fail_tutor" again.
				OneTime = true;
			}
		
			}
		
	}
	
}
