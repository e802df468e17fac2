using UnityEngine;

public class openlvls : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("FirstLoad", 1);
	}
	
	// Update is called once per frame
	void Update () {

	}
    void OnClick()
    {
        // While "FirstStart" is 0 or missing, the tutorial scene loads instead of the level panel.
        if(PlayerPrefs.GetInt("FirstStart") == 0)
        {
            Application.LoadLevel("tutor");
        }
        else
        {
            // A zero local position brings the panel back into view.
            GameObject.Find("levels_podl").transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
}
