using UnityEngine;
using System;

public class NotificationController : MonoBehaviour
{
    private static NotificationController instance;
    public static NotificationController Instance
    {
        get
        {
            if (instance == null)
            {
                // Search in scene
                instance = FindObjectOfType<NotificationController>();

                if (instance != null)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
                else
                {
                    GameObject go = new GameObject("NotificationController");
                    instance = go.AddComponent<NotificationController>();
                }
            }
            return instance;
        }
    }

	string screenshot_path;

    static int notification_id = -1;
    public static int notificationsScheduled;

    public void StartState()
    {
        requestNotificationPermissionsIOS();
        checkIfNotificationWasShown();
        
        DontDestroyOnLoad(this);
        clearAllNotifications();
    }

    void OnApplicationQuit()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
			if (!ConfigData.LOCAL_NOTIFICATION_ENABLED) {
				return;
			}

            StaticHelpers.Log("NotificationController. try to schedule");
            double timestamp = DateTime.Now.Subtract(new DateTime(0001, 1, 1, 0, 0, 0)).TotalSeconds;
            SetDouble(PrefsKeysNotification.last_pause_timestamp_key, timestamp);
			
			bool ultraSlowNotfEnabled = false;
			
			if(!ConfigData.NOTIFICATION_SAFE)
			{
				clearAllNotifications();
				ultraSlowNotfEnabled = true;
			}


            if (PlayerPrefs.HasKey(PrefsKeysNotification.notification_show_count_v100_key))
            {
                int count = PlayerPrefs.GetInt(PrefsKeysNotification.notification_show_count_v100_key);

                if (count == 0)
                {
                    if (PrefsKeysMain.getTotalTimePlayed() < 5 * 60)
                    {
                        setNotification(
                            NotificationConfig.Notification_delay_seconds_fast,
                            Localization.Get(NotificationConfig.notification_key_fast),
                            Localization.Get(NotificationConfig.notification_title));
                    }

                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_fast);

					if(ultraSlowNotfEnabled)
					{
						setNotification(
	                        NotificationConfig.Notification_delay_seconds_medium,
	                        Localization.Get(NotificationConfig.notification_key_medium),
	                        Localization.Get(NotificationConfig.notification_title));
					
						setNotification(
							NotificationConfig.Notification_delay_seconds_mega_slow,
							Localization.Get(NotificationConfig.notification_key_mega_slow),
	                        Localization.Get(NotificationConfig.notification_title));
					}
                }
                else if (count == 1)
                {
                    setNotification(
                        NotificationConfig.Notification_delay_seconds_medium,
                        Localization.Get(NotificationConfig.notification_key_medium),
                        Localization.Get(NotificationConfig.notification_title));
                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_medium);
                }
                else if (count == 2 || count == 3)
                {
                    setNotification(
                                NotificationConfig.Notification_delay_seconds_slow,
                                Localization.Get(NotificationConfig.notification_key_slow),
                                Localization.Get(NotificationConfig.notification_title));
                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_slow);
                }
                else if (count >= 4)
                {
                    setNotification(
                                NotificationConfig.Notification_delay_seconds_mega_slow,
                                Localization.Get(NotificationConfig.notification_key_mega_slow),
                                Localization.Get(NotificationConfig.notification_title));
					PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_mega_slow);
                }
                else
                {
                    setNotification(
                                NotificationConfig.Notification_delay_seconds_medium,
                                Localization.Get(NotificationConfig.notification_key_medium),
                                Localization.Get(NotificationConfig.notification_title));
                    PlayerPrefs.SetInt(PrefsKeysNotification.notification_show_count_v100_key, 1);
                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_medium);
                }
            }
            else
            {
                if (PrefsKeysMain.getTotalTimePlayed() < 5 * 60)
                {
                    setNotification(
                        NotificationConfig.Notification_delay_seconds_fast,
                        Localization.Get(NotificationConfig.notification_key_fast),
                        Localization.Get(NotificationConfig.notification_title));
                }
				if(ultraSlowNotfEnabled)
                {
					setNotification(
						NotificationConfig.Notification_delay_seconds_mega_slow,
						Localization.Get(NotificationConfig.notification_key_mega_slow),
                        Localization.Get(NotificationConfig.notification_title));
					
                    setNotification(
                        NotificationConfig.Notification_delay_seconds_medium,
                        Localization.Get(NotificationConfig.notification_key_medium),
                        Localization.Get(NotificationConfig.notification_title));
                }
                PlayerPrefs.SetInt(PrefsKeysNotification.notification_show_count_v100_key, 0);
                PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_fast);
            }
			
			//schedule ultra slow
            if (ultraSlowNotfEnabled)
            {
				setNotification(
					NotificationConfig.Notification_delay_seconds_ultra_slow,
					Localization.Get(NotificationConfig.notification_key_ultra_slow),
                    Localization.Get(NotificationConfig.notification_title));
            }

            int show_count = PlayerPrefs.GetInt(PrefsKeysNotification.notification_show_count_v100_key);
        }
        else
        {
            checkIfNotificationWasShown();
            clearAllNotifications();
        }
    }

    static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, DoubleToString(value));
    }

    static double GetDouble(string key, double defaultValue)
    {
        return StringToDouble(PlayerPrefs.GetString(key, DoubleToString(defaultValue)));
    }

    static double GetDouble(string key)
    {
        return GetDouble(key, 0d);
    }

    static string DoubleToString(double target)
    {
        return target.ToString("R");
    }

    static double StringToDouble(string target)
    {
        if (string.IsNullOrEmpty(target))
            return 0d;

        return double.Parse(target);
    }

    static void checkIfNotificationWasShown()
    {
        if (PlayerPrefs.HasKey(PrefsKeysNotification.last_pause_timestamp_key) && PlayerPrefs.HasKey(PrefsKeysNotification.last_notification_delay_key))
        {
            double timestamp = DateTime.Now.Subtract(new DateTime(0001, 1, 1, 0, 0, 0)).TotalSeconds;
            double diff = timestamp - GetDouble(PrefsKeysNotification.last_pause_timestamp_key);

            if (diff > PlayerPrefs.GetInt(PrefsKeysNotification.last_notification_delay_key) && PlayerPrefs.HasKey(PrefsKeysNotification.notification_show_count_v100_key))
            {
                int val = PlayerPrefs.GetInt(PrefsKeysNotification.notification_show_count_v100_key);
                PlayerPrefs.SetInt(PrefsKeysNotification.notification_show_count_v100_key, val + 1);
            }
        }
    }

    static void requestNotificationPermissionsIOS()
    {
        #if UNITY_IPHONE
        IOSNotificationController.instance.registerForRemoteNotifications();
        IOSNotificationController.instance.registerForLocalNotifications();
        #endif
    }
	
    static void clearAllNotifications()
    {
		notificationsScheduled = 0;
		if(SA_Singleton<AndroidNotificationManager>.instance != null)
		{
			SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();
		}
		#if UNITY_IPHONE
        if (IOSNotificationController.instance == null)
        {
            return;
        }

        IOSNotificationController.instance.CancelAllLocalNotifications();
		#endif
    }

    static void ResetAppBadgeIcon()
    {
        #if UNITY_IPHONE
        IOSNotificationController.instance.ApplicationIconBadgeNumber = -1;
        #endif
    }

    static void setNotification(int delay_seconds, string text, string title)
    {
		if(ConfigData.NOTIFICATION_SAFE)
		{
			clearAllNotifications();
		}
        notification_id = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(title, text, delay_seconds);
		notificationsScheduled++;
    }

    static void OnNotificationScheduleResult (ISN_Result res) {

    }

}
