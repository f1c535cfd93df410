// Stand-in for Stan's Assets iOS Native: no device; notification calls are logged.
using UnityEngine;

public class IOSNotificationController : MonoBehaviour
{
	private static IOSNotificationController _instance;
	private int badgeNumber;

	public static IOSNotificationController instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("IOSNotificationController");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<IOSNotificationController>();
			}
			return _instance;
		}
	}

	public int ApplicationIconBadgeNumber
	{
		get { return badgeNumber; }
		set
		{
			badgeNumber = value;
			Debug.Log("[notifications] iOS badge number " + value);
		}
	}

	public void CancelAllLocalNotifications()
	{
		Debug.Log("[notifications] iOS cancelled all");
	}

	public void registerForLocalNotifications()
	{
		Debug.Log("[notifications] iOS registerForLocalNotifications");
	}

	public void registerForRemoteNotifications()
	{
		Debug.Log("[notifications] iOS registerForRemoteNotifications");
	}
}

// Only named as a parameter type by the game.
public class ISN_Result
{
}
