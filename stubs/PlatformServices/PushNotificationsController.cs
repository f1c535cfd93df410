// Stand-in for the game's push-notification wrapper: there is no push service here, so registering is only logged.
using UnityEngine;

public class PushNotificationsController : MonoBehaviour
{
	static PushNotificationsController instance;

	public bool registerTokenOnStart = true;

	public static PushNotificationsController Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("PushNotificationsController");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<PushNotificationsController>();
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	public void registerDeviceAndroid()
	{
		Debug.Log("[push] registerDeviceAndroid");
	}
}
