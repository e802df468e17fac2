using UnityEngine;

/// <summary>
/// Purchase and connection messages. active is set while a message holds the screen.
/// </summary>
public class PurchaseError : MonoBehaviour {

	public static PurchaseError instance;
	public static bool active = false;

	void Awake()
	{
		instance = this;
	}

	public void CloseMessage(GameObject message)
	{
		message.SetActive(false);
		active = false;
	}
}
