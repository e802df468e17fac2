/*
 * Dismisses the no-internet overlay. Start stores the cloned blocker and event-system objects, and
 * DestroyObject destroys them, pauses the game outside the menu, resets the ad timer, shows an
 * interstitial and removes itself.
 */
using UnityEngine;
	
	
	public class CloseInetCanvas : MonoBehaviour {
	
		GameObject CrunchBlocker;
		GameObject MyEventSystem;
	
	
		void Start () {
			
			// Instantiate appends "(Clone)" to the names of spawned objects, so these names find
			// the instances made by CreateInetCanvas.
			if(GameObject.Find ("Crunch-Blocker(Clone)") == null)
			{
				print ("Crunch-Blocker not found");
			}
			else
			{
				CrunchBlocker = GameObject.Find ("Crunch-Blocker(Clone)");
			}
			
			
			if(GameObject.Find ("MyEventSystem(Clone)") == null)
			{
				print ("MyEventSystem not found");
			}
			else
			{
				MyEventSystem = GameObject.Find ("MyEventSystem(Clone)");
			}
		
		}
	
	public void DestroyObject()
	{
		// The name is searched again here, and the stored reference is destroyed only if an object
		// with that name still exists.
		if(GameObject.Find ("Crunch-Blocker(Clone)") == null)
		{
			print ("Crunch-Blocker(Clone) not fount to destroy");
		}
		else
		{
			Destroy (CrunchBlocker);
		}
		
		
		if(GameObject.Find ("MyEventSystem(Clone)") == null)
		{
			print ("MyEventSystem(Clone) not fount to destroy");
		}
		else
		{
			Destroy (MyEventSystem);
		}
		
		
		// Outside the menu it opens the pause submenu, hides the HUD and freezes the game with
		// timeScale 0 and a paused AudioListener.
		if(Application.loadedLevelName != "menu")
		{
			GameButClick.pauseSub.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);

			GameButClick.replayBut.SetActive (false);
			GameButClick.PauseBut.SetActive (false);
			GameButClick.leftTiltBut.SetActive (false);
			GameButClick.rightTiltBut.SetActive (false);
			GameButClick.goBut.SetActive (false);
			GameButClick.stopBut.SetActive (false);
			GameButClick.progressLine.SetActive (false);

			GameButClick.pause = true;
			AudioListener.pause = true;
			Time.timeScale = 0;
		}
		
        AdDelayCounter.RefreshTimer(false);
        AMEvents.Ad.Interstitial.ShowInterstitial();
        Destroy(gameObject);
	}
	
}
