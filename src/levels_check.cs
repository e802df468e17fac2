using UnityEngine;

/// <summary>
/// Only holds the static location, which is shared by all instances and kept across scene loads.
/// </summary>
public class levels_check : MonoBehaviour {

	// Use this for initialization
	public static int location;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
