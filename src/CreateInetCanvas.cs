using UnityEngine;
	
	
	public class CreateInetCanvas : MonoBehaviour {
		
		
		/// <summary>
		/// Spawns the offline canvas and its event system from Resources. The event system instance
		/// is named "MyEventSystem(Clone)", which CloseInetCanvas looks up.
		/// </summary>
		public static void CreateObject()
		{
			GameObject myClone = Instantiate (Resources.Load("Banner/NoInet-Canvas", typeof(GameObject))) as GameObject;
			GameObject myCloneText = Instantiate (Resources.Load("Banner/MyEventSystem", typeof(GameObject))) as GameObject;
			
			
			GameObject panelNoInet = GameObject.Find ("UI Root");
			
		}

		public void testCreateObject()
		{
			GameObject myClone = Instantiate (Resources.Load("Banner/NoInet-Canvas", typeof(GameObject))) as GameObject;
		}
	}
