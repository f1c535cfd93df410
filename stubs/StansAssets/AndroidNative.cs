// Stand-in for Stan's Assets Android Native: no device; notifications are logged and kept; the other managers are bare components.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager
{
	// Pending notifications by id, as the phone would hold them: "title: message (in N s)".
	public readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();
	private int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		lastId++;
		scheduled[lastId] = title + ": " + message + " (in " + seconds + " s)";
		Debug.Log("[notifications] scheduled #" + lastId + " " + scheduled[lastId]);
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		Debug.Log("[notifications] cancelled all (" + scheduled.Count + ")");
		scheduled.Clear();
	}
}

public class GoogleCloudMessageService : MonoBehaviour
{
}

public class GooglePlayConnection : MonoBehaviour
{
}

public class GooglePlayManager : MonoBehaviour
{
}
