/*
 * A component whose three methods all have empty bodies.
 */
using UnityEngine;

public class CallPause : MonoBehaviour {


	void myCallPause()
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
}
