/*
 * Debug display kept across scene loads and refreshed once per second: it shows the days-in-row
 * count and two clock times derived from the saved last bonus date, and colors the ready label
 * green or red by DailyBonusReady.
 */
using System;
using UnityEngine;

public class DailyBonusTestCounter : MonoBehaviour {

	public UILabel time;
	public UILabel daysInRow;
	public UILabel ready;

	private long lastTime;

	void Start() {
		DontDestroyOnLoad (gameObject);
		InvokeRepeating("refresh", 1, 1);
	}

	private void refresh() {
		daysInRow.text = "Days in row: " + DailyBonusController.DaysInRow; 
		DateTime date = new DateTime(1970, 1, 1);
		date = date.AddMilliseconds( DailyBonusController._Time );
		date = date.Add( DateTime.Now.Subtract( DateTime.UtcNow ) );

		//calculate ticks (longs)
		long currentTimeTicks = date.Ticks;
		// The current server time in local ticks is the default, so with no saved date both clocks
		// start from it.
		long lastDateTicks = PrefsKeysDailyBonus.getDailyBonusLastDate(currentTimeTicks);
		DateTime dateOfLastDay = new DateTime(lastDateTicks);

		TimeSpan dayCountdown;
		//test mode/not
		if ( DailyBonusConfig.TEST_MODE ) {
			dayCountdown = new TimeSpan(0, 0, DailyBonusController.TEST_MODE_DAY_IN_SECONDS);
		} else {
			dayCountdown = new TimeSpan(24, 0, 0);
		}
		
		// Adds the seconds since startup and subtracts one day, which is 30 seconds in test mode;
		// a saved 12:00:00 after 100 seconds of runtime shows 12:01:10.
		DateTime nextDay = dateOfLastDay.AddSeconds(Time.realtimeSinceStartup) - dayCountdown;

		time.text = "Time: " +
			string.Format("{0:00}", nextDay.Hour) + ":" + 
				string.Format("{0:00}", nextDay.Minute) + ":" + 
				string.Format("{0:00}", nextDay.Second) + " / " +
				string.Format("{0:00}", dateOfLastDay.Hour) + ":" + 
				string.Format("{0:00}", dateOfLastDay.Minute) + ":" + 
				string.Format("{0:00}", dateOfLastDay.Second);

		if ( DailyBonusController.DailyBonusReady ) {
			ready.color = Color.green;
		} else {
			ready.color = Color.red;
		}

	}
}
