using UnityEngine;

public class lvlsback : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        // Moves levels_podl 3000 units up to hide it. Find only sees active objects.
        GameObject.Find("levels_podl").transform.localPosition = new Vector3(0f, 3000f, 0f);
    }
}
