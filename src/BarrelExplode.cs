using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Explosive object. When one of the three bikes enters its trigger, it spawns an explosion here
/// and turns the run into a crash.
/// </summary>
public class BarrelExplode : MonoBehaviour {
	
	private GameObject obj;
	
	/// <summary>
	/// Static, so listeners are shared by every instance and outlive scene loads.
	/// </summary>
	public static UnityEvent OnFail = new UnityEvent();
	
	// Use this for initialization
	void Start () {
		
	}
	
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
	
	//Взравыется при столкновении с этим объектом
	void OnTriggerEnter (Collider col)
	{
		// Only the three bike colliders set it off. Anything else passes through.
		if(col.name == "MOTORBIKE1" || col.name == "MOTORBIKE2" || col.name == "MOTORBIKE3" )
		{
			// Создание прфаба взрываещегося и присваивание ему переменной obj, а также установка координат в месте гибели
			obj = Instantiate (Resources.Load("ExplosionSampleCombined", typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
			obj.transform.localScale = new Vector3(1,1,1);
            AnalyticsEvent.Send(Application.loadedLevelName + "_fail");
			// Взрывается игрок
			GameButClick.killed = true;
            
			// Once the level has ended, the fail UI and the OnFail call are skipped, but the crash
			// physics still runs.
			if (CheckPointDetector.ended == false)
			{
				if (OnFail != null) OnFail.Invoke();
				// An alpha of 1 out of 255 leaves the controls almost invisible without disabling
				// their objects.
				GameObject.Find ("RightTiltBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				GameObject.Find ("LeftTiltBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				GameObject.Find ("StopBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				GameObject.Find ("GoBut").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
				GameObject.Find ("LoseLabel1").GetComponent<Animation>().enabled = true;
				GameObject.Find ("LoseLabel1").GetComponent<TweenRotation>().enabled = true;
				GameObject.Find ("LoseLabel1").GetComponent<Animation>().Play ();
				SoundPlay.instance.playLoseLab ();
				GameObject.Find ("ProgressLine").GetComponent <UITexture>().color = new Color32(255, 255, 255, 1);
			}
			
			// Деактивация анимации персонажа
			GameButClick.char_animator.enabled = false;
			
			// Деактивация тела анимированного персонажа
			GameButClick.char_ani.SetActive (false);
			
			// Отсоединение рэкдола от прежнего родителя
			GameButClick.char_ragdoll_main.transform.parent = null;
			
			// Активация тела рэкдола
			GameButClick.char_ragdoll_main.SetActive (true);
			
			// Отсоединение тел мотоцикла от прежних родителей
			CheckPointDetector.frontWheel.transform.parent = null;
			// The parts must be unparented before the bike is lifted away. Unparented objects keep
			// their world position, so the wreck stays at the crash site.
			CheckPointDetector.rearWheel.transform.parent = null;
			CheckPointDetector.bikeBody.transform.parent = null;
			CheckPointDetector.forkBody.transform.parent = null;
			
			// Активация тел мотоцикла
			CheckPointDetector.frontWheel.SetActive(true);
			CheckPointDetector.rearWheel.SetActive(true);
			CheckPointDetector.bikeBody.SetActive(true);
			CheckPointDetector.forkBody.SetActive(true);
			
			SoundVoice.instance.playAaa();
			
			// Отправка мотоцикла за пределы экрана
			CheckPointDetector.motorBike.gameObject.transform.position = new Vector3(0f, 1000f, 0f);
			
			// The bike was just lifted to y 1000 and is made kinematic right after, so it leaves
			// view and does not fall back into the scene.
			SoundPlay.instance.playExplosion();
			SoundPlay.instance.playCrash();
			SoundCrowdPlay.instance.playOh ();
			// Морозим тело мотоцикла
			CheckPointDetector.motorBike.isKinematic = true;
			
			// Уничтожение объекта взрыва с задержкой
			Destroy (gameObject, 0.1f);
		}
	}
}
