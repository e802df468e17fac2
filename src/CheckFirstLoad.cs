using UnityEngine;

public class CheckFirstLoad : MonoBehaviour {



	void Awake () {
		// FirstLoad reads 0 until it has been set, so a first run goes straight to the menu.
		// Otherwise the panel is made visible.
		if(PlayerPrefs.GetInt("FirstLoad") == 0)
		{
			Application.LoadLevel ("menu");
		}
		else
		{
			GetComponent<UIPanel>().alpha = 1f;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
