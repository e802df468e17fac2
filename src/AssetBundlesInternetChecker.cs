using System.Collections;
using UnityEngine;

/// <summary>
/// Checks the connection every second and reports it to the loader and its message.
/// </summary>
public class AssetBundlesInternetChecker : MonoBehaviour {

	public delegate void InternetReach(bool isConnection);
	public static event InternetReach intReach;

	public static bool isConnection;

	void Start()
	{
		StartCoroutine(Check());
	}

	IEnumerator Check()
	{
		while (true)
		{
			isConnection = Application.internetReachability != NetworkReachability.NotReachable;
			if (intReach != null)
				intReach(isConnection);
			yield return new WaitForSeconds(1f);
		}
	}
}
