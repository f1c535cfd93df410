using UnityEngine;

/// <summary>
/// Names of the prefs NotificationController keeps through PlayerPrefs: the time of the last pause
/// (seconds as text), the delay of the last scheduled notification, and how many scheduled
/// notifications have been shown.
/// </summary>
public static class PrefsKeysNotification {

	public const string last_pause_timestamp_key = "last_pause_timestamp";
	public const string last_notification_delay_key = "last_notification_delay";
	public const string notification_show_count_v100_key = "notification_show_count_v100";
}
