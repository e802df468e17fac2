using UnityEngine;

//Плавное следование камеры за объектами
public class CameraLook : MonoBehaviour {
	/// <summary>
	/// Static, so other code can switch the follow target. Start points it at the ragdoll.
	/// </summary>
	public static Transform target;
	private Transform _transform;
	private Quaternion cameraRotation;

	// Use this for initialization
	void Start () {
		target = GameButClick.char_ragdoll_main.transform;
		_transform = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update() {
		cameraRotation = Quaternion.LookRotation(target.position - _transform.position);
		// The factors scale with deltaTime. At 60 fps position moves 5% of the gap per frame,
		// toward an offset of +7 x, +4 y, -1 z.
		_transform.rotation = Quaternion.Slerp (_transform.rotation, cameraRotation, 0.8f * Time.deltaTime);
		_transform.position = Vector3.Lerp (_transform.position, new Vector3(target.position.x+7, target.position.y+4, target.position.z-1), 3f * Time.deltaTime);
	}
}
