using UnityEngine;

/// <summary>
/// Saved unlocks and stars. Values live in PlayerPrefs under the same keys the menu writes
/// directly (for example "level1Desert"), so both ways of reading agree.
/// </summary>
public class Shop : MonoBehaviour {

	public static int Get(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void Set(string key)
	{
		PlayerPrefs.SetInt(key, 1);
	}
}
