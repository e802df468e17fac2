using UnityEngine;

/// <summary>
/// Tilts the bike with torque while an arrow key or a UI flag is held, pushes it forward while Go is
/// held and brakes it while Stop is held. No torque or push is applied after the rider is killed.
/// </summary>
public class BikeTilt : MonoBehaviour {
	public static bool left;
	public static bool right;

	public GameObject wheelFR;
	public GameObject wheelRR;
	public GameObject wheelFL;
	public GameObject wheelRL;
	
	void Start() {
		// Static flags outlive scene loads, so they are cleared on each start.
		left = right = false;
	}
	
	// Использование силы к твердому мотоциклу
	void FixedUpdate () {
		if(GameButClick.killed == false)
		{
			if (Input.GetKey ("left") || left == true)
			{
				// Left and right use equal and opposite torque of 4000, so holding both cancels
				// out.
				GetComponent<Rigidbody>().AddTorque (Vector3.left*4000f);
			}
			if (Input.GetKey ("up") || GameButClick.go)
				GetComponent<Rigidbody>().AddForce (transform.forward*4000f);
		}

		if (GameButClick.stop)
			GetComponent<Rigidbody>().AddForce (-GetComponent<Rigidbody>().velocity*GetComponent<Rigidbody>().mass*2f);

		if(GameButClick.killed == false)
		{
			if (Input.GetKey ("right") || right == true)
			{
				GetComponent<Rigidbody>().AddTorque (Vector3.right*4000f);
			}
		}
	}
}
