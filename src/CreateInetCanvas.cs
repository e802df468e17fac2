/*
 * Spawns the no-internet canvas and its event system from Resources; testCreateObject spawns the
 * canvas alone.
 */
using UnityEngine;
	
	
	public class CreateInetCanvas : MonoBehaviour {
		
		
		public static void CreateObject()
		{
			Instantiate (Resources.Load("Banner/NoInet-Canvas", typeof(GameObject)));
			Instantiate (Resources.Load("Banner/MyEventSystem", typeof(GameObject)));
		}

		public void testCreateObject()
		{
			Instantiate (Resources.Load("Banner/NoInet-Canvas", typeof(GameObject)));
		}
	}
