using UnityEngine;

public class perevod : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The object's name picks which Words text it gets; other names keep their text.
        if (gameObject.name == "RemoveAdsLabel")
            GetComponent<UILabel>().text = Words.removeads;
        if (gameObject.name == "LoseLabel1")
            GetComponent<UILabel>().text = Words.crash + "!";
        if (gameObject.name == "RA Label")
            GetComponent<UILabel>().text = Words.removeads;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
