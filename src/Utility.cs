using UnityEngine;

/// <summary>
/// Paths of the asset bundles for the platform that runs.
/// </summary>
public class Utility {

	public static string GetPlatformName()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
			return "Android";
		case RuntimePlatform.IPhonePlayer:
			return "iOS";
		case RuntimePlatform.WindowsPlayer:
			return "Windows";
		case RuntimePlatform.OSXPlayer:
			return "OSX";
		default:
			return "Linux";
		}
	}

	/// <summary>
	/// On Android streamingAssetsPath is already a url; elsewhere it is a plain path.
	/// </summary>
	public static string GetFixStreamingAssetsPath()
	{
		if (Application.platform == RuntimePlatform.Android)
			return "";
		return "file://";
	}
}
