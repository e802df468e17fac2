using UnityEngine;

public class options_open : MonoBehaviour {

    public GameObject optpodl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        // A zero local position puts the options panel back in view, undoing options_close.
        optpodl.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
