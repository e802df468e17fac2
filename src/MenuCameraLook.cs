/*
 * Menu camera positions are kept as static pairs of camera and target points, and the current pair
 * lives in curCamPos and curTargetPos, so assigning them from anywhere moves the camera. Awake
 * snaps it to the screen cameraMode picks, then Update eases it toward the current pair every
 * frame.
 */
using UnityEngine;

/// <summary>
/// Moves the menu camera to the screen the buttons pick and keeps it looking at that screen's
/// target. cameraMode, set before the menu loads, picks the first screen: 1 main, 2 location select,
/// 3 track select.
/// </summary>
public class MenuCameraLook : MonoBehaviour {

	/// <summary>
	/// Screens sit 30 units apart on x, with the camera 5 up and 10 back from its target.
	/// </summary>
	public static Vector3 mainCamPos = new Vector3(0f, 5f, -10f);
	public static Vector3 mainTargetPos = new Vector3(0f, 0f, 0f);
	public static Vector3 locationCamPos = new Vector3(30f, 5f, -10f);
	public static Vector3 locationTargetPos = new Vector3(30f, 0f, 0f);
	public static Vector3 trackCamPos = new Vector3(60f, 5f, -10f);
	public static Vector3 trackTargetPos = new Vector3(60f, 0f, 0f);
	public static Vector3 characterCamPos = new Vector3(90f, 5f, -10f);
	public static Vector3 characterTargetPos = new Vector3(90f, 0f, 0f);
	public static Vector3 characterGoCamPos = new Vector3(90f, 3f, -6f);
	public static Vector3 characterGoTargetPos = new Vector3(90f, 1f, 0f);
	public static Vector3 optCamPos = new Vector3(-30f, 5f, -10f);
	public static Vector3 optTargetPos = new Vector3(-30f, 0f, 0f);

	public static Vector3 curCamPos = mainCamPos;
	public static Vector3 curTargetPos = mainTargetPos;

	/// <summary>
	/// Any value other than 2 or 3 falls to the main screen.
	/// </summary>
	public static int cameraMode = 1;
	public static float speed = 2f;

	void Awake()
	{
		switch (cameraMode)
		{
		case 2:
			curCamPos = locationCamPos;
			curTargetPos = locationTargetPos;
			break;
		case 3:
			curCamPos = trackCamPos;
			curTargetPos = trackTargetPos;
			break;
		default:
			curCamPos = mainCamPos;
			curTargetPos = mainTargetPos;
			break;
		}
		// Snapping here keeps Update from gliding in from wherever the camera starts in the scene.
		transform.position = curCamPos;
		transform.rotation = Quaternion.LookRotation(curTargetPos - curCamPos);
	}

	void Update()
	{
		// At 60 fps the camera covers about 3% of the remaining gap each frame, so it slows as it
		// nears and never lands exactly.
		transform.position = Vector3.Lerp(transform.position, curCamPos, speed * Time.deltaTime);
		// Aiming from the current position keeps the target in view while the camera is still
		// moving.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(curTargetPos - transform.position), speed * Time.deltaTime);
	}
}
