/*
 * Supplies delay lengths, sound file names and message texts for local notifications as static
 * members. Each delay getter returns a short test value while TEST_MODE is true and the production
 * value otherwise. Because the flag is checked on every read, flipping it changes every delay read
 * after that point.
 */
using UnityEngine;

public class NotificationConfig : MonoBehaviour {

    /// <summary>
    /// Sound file names with a .caf extension, kept as a static array that any caller can read or
    /// replace.
    /// </summary>
    public static string[] soundNames = new string[] { "notif1.caf", "notif2.caf" };

    /// <summary>
    /// Public and mutable, so any code can switch between test and production delays at runtime.
    /// </summary>
    public static bool TEST_MODE = false;

    static int notification_delay_seconds_fast = 3600; //1 hour
    static int notification_delay_seconds_medium = 85600; //1 day
    static int notification_delay_seconds_slow = 258800; //3 days
    static int notification_delay_seconds_mega_slow = 604200; //7 days
    static int notification_delay_seconds_ultra_slow = 2677200; //31 days

    /// <summary>
    /// The test delays are 4, 8, 16, 30 and 60 seconds, short enough to see each stage while
    /// testing.
    /// </summary>
    static int test_notification_delay_seconds_fast = 4;
    static int test_notification_delay_seconds_medium = 8;
    static int test_notification_delay_seconds_slow = 16;
    static int test_notification_delay_seconds_mega_slow = 30;
    static int test_notification_delay_seconds_ultra_slow = 60;

    /// <summary>
    /// Example: with TEST_MODE false this returns 3600, and with TEST_MODE true it returns 4. The
    /// other four getters follow the same pattern.
    /// </summary>
    public static int Notification_delay_seconds_fast
    {
        get
        {
            if (TEST_MODE)
            {
                return test_notification_delay_seconds_fast;
            }
            return notification_delay_seconds_fast;
        }
    }

    public static int Notification_delay_seconds_medium
    {
        get
        {
            if (TEST_MODE)
            {
                return test_notification_delay_seconds_medium;
            }
            return notification_delay_seconds_medium;
        }
    }
		
    public static int Notification_delay_seconds_slow
    {
        get
        {
            if (TEST_MODE)
            {
                return test_notification_delay_seconds_slow;
            }
            return notification_delay_seconds_slow;
        }
    }

    public static int Notification_delay_seconds_mega_slow
    {
        get
        {
            if (TEST_MODE)
            {
                return test_notification_delay_seconds_mega_slow;
            }
            return notification_delay_seconds_mega_slow;
        }
    }

    public static int Notification_delay_seconds_ultra_slow
    {
        get
        {
            if (TEST_MODE)
            {
                return test_notification_delay_seconds_ultra_slow;
            }
            return notification_delay_seconds_ultra_slow;
        }
    }

    /// <summary>
    /// NotificationController passes each of these strings through Localization.Get before
    /// scheduling, so each one also serves as a lookup key.
    /// </summary>
    public static string notification_title = "Dog Simulator 2015";
    /// <summary>
    /// The fast and medium stages share one message.
    /// </summary>
    public static string notification_key_fast = "Hey! Come back now!";
    public static string notification_key_medium = "Hey! Come back now!";
    public static string notification_key_slow = "Lets play together!";
	public static string notification_key_mega_slow = "No time to explain! Come back!";
	public static string notification_key_ultra_slow = "Dont you miss me?";
}
