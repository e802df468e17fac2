using UnityEngine;

public class select_char : MonoBehaviour {

    public GameObject charpodl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        // A zero local position brings the character panel into view.
        charpodl.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
