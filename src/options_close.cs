using UnityEngine;

public class options_close : MonoBehaviour {

    public GameObject optpodl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        // Moving the panel 3000 units up hides it without deactivating it.
        optpodl.transform.localPosition = new Vector3(0f, 3000f, 0f);
    }
}
