using System;
using UnityEngine;
using LitJson;

public class DailyBonusController : MonoBehaviour {

	#region TIME

	private static int daysInRow = 0;
	private static bool rewardAvailable = false;
	/// <summary>
	/// A LevelType.None level means no level holds the reward.
	/// </summary>
	private static LevelParams rewardInLevel = new LevelParams(PrefsKeys.LevelType.None, 0, 0);

	#endregion


	#region DO NOT TOUCH

	public const int TEST_MODE_DAY_IN_SECONDS = 30; //seconds that stand for one day in test mode

	private const string JSON_DATA = "data";
	private const string JSON_SERVER_TIME = "server_time";

	/// <summary>
	/// Server time in milliseconds since the Unix epoch; 0 means no time has been read yet.
	/// </summary>
	private static long time = 0;
	private static float realTimeOnLastServerTime = 0;
	private static bool timeHasBeenRead = false;

	public static bool DailyBonusReady {
		get { return rewardAvailable; }
	}

	public static int DaysInRow {
		get { return daysInRow; }
	}

	#endregion


	#region BRAINCLOUD

	#region SUCCESS

	public static void onSuccessTime(String message, object obj) {
		JsonData json = JsonMapper.ToObject(message);
		if ( json != null && BrainCloudJsonHelper.JsonDataContainsKey( json, JSON_DATA) ) {
			JsonData data = json[ JSON_DATA ];
			if ( BrainCloudJsonHelper.JsonDataContainsKey( data, JSON_SERVER_TIME) ) {
				JsonData timeData = data[ JSON_SERVER_TIME ];
				// Non-long values are ignored, so time keeps its last value and the read flag is
				// left unchanged.
				if ( timeData.IsLong ) {
					time = (long)timeData;
					realTimeOnLastServerTime = Time.realtimeSinceStartup;
					timeHasBeenRead = true;
				}
			}
		}
	}

	#endregion


	#region FAILURE

	public static void onFailureTime(int code1, int code2, String message, object obj) {
		Debug.Log("DailyBonusController, getTime(), FAILURE");
		Debug.Log("TIME: " + message);
		Debug.Log("CODE1: " + code1);
		Debug.Log("CODE2: " + code2);
		timeHasBeenRead = false;
	}

	#endregion

	#endregion


	#region CONDITIONS
	public static void checkConditions() {
		// Does nothing until a server time has arrived, so daysInRow and rewardAvailable keep
		// their previous values.
		if ( time != 0 && DailyBonusConfig.DAILY_BONUS_ENABLED ) {
			if ( checkConditions(time) ) {
				daysInRow = PrefsKeysDailyBonus.getDailyBonusDaysInRow(1);
				rewardAvailable = true;
			} else {
				daysInRow = 0;
				rewardAvailable = false;
			}
		}
		Debug.Log("Days in row: " + daysInRow);
	}

	private static bool checkConditions( long time ) {
		DateTime date = new DateTime(1970, 1, 1);
		// Converts epoch milliseconds to a DateTime, then shifts it by the device's current UTC
		// offset to get local time.
		date = date.AddMilliseconds( time );
		date = date.Add( DateTime.Now.Subtract( DateTime.UtcNow ) );

		//calculate ticks (longs)
		long currentTimeTicks = date.Ticks;
		// On first run the saved date defaults to the current time, so the two tick values match
		// and the branch below starts a fresh streak.
		long lastDateTicks = PrefsKeysDailyBonus.getDailyBonusLastDate(currentTimeTicks);
		
		//compare them
		DateTime dateOfLastDay = new DateTime(lastDateTicks);
		DateTime today = dateOfLastDay.AddDays(1);					//All times are same as "LastDay" - same hour, minute, second but next day
		// The +1 day then −1 day cancel out, so today is lastDay + 30 s; twoDaysAfterYesterday is
		// the same, giving lastDay + 60 s.
		today = today.AddDays(-1);
		today = today.AddSeconds(30);									//"Today" starts 30 seconds after "LastDay"
		DateTime yesterday = dateOfLastDay;			//This variable is the most important - original saved date of collecting daily bonus
		DateTime twoDaysAfterYesterday = today.AddDays(1);				//All times are same as "Today" - same hour, minute, second but next day
		twoDaysAfterYesterday = twoDaysAfterYesterday.AddDays(-1);
		twoDaysAfterYesterday = twoDaysAfterYesterday.AddSeconds(30);

		Debug.Log("LastDay: " + dateOfLastDay);
		Debug.Log("Today: " + yesterday);
		Debug.Log("DayAfter: " + today);
		Debug.Log("TwoDaysAfter: " + twoDaysAfterYesterday);
		Debug.Log("==NOW==: " + date);

		if ( currentTimeTicks == lastDateTicks ) {
			//day is still the same - reset daily bonus if necessary
			return conditionReset(currentTimeTicks);
		} else {
			// The comparison point is the server time plus the real time passed since it was read.
			dateOfLastDay = date.AddSeconds( Time.realtimeSinceStartup - realTimeOnLastServerTime );
			if ( dateOfLastDay >= today ) { //today, we started a new day
				if ( dateOfLastDay < twoDaysAfterYesterday ) { // this is normal, next day appeared
					//daily bonus not available, wait until player collects it
					if ( PrefsKeysDailyBonus.getDailyBonusCollected() ) { //if collected, make it unavailable because player already collected normally
						Debug.Log("DAILY BONUS NEXT DAY!");
						return false;
					} else {
						//previous daily bonus was not collected
						Debug.Log("PREVIOUS DAILY BONUS NOT COLLECTED - RESET!");
						return true;
					}
				} else { //player missed a day, but two days after should be today (it's "today" +1day -1day +30secs)
					Debug.Log("DAILY BONUS TWO DAYS LATER - RESET!");
					return conditionReset(twoDaysAfterYesterday.Ticks);
				}
			} else { // this cannot happen, player messed with the system clock and went back in time
				if ( dateOfLastDay < yesterday ) {
					Debug.Log("DAILY BONUS ERROR - DO NOTHING!");
					return false;
				} else {
					return false;
				}
			}
		}
	}

	/// <summary>
	/// Writes the new start date, resets the streak to 1 and marks the bonus uncollected; it always
	/// returns true, so a reward becomes available.
	/// </summary>
	private static bool conditionReset(long currentTimeTicks) {
		PrefsKeysDailyBonus.setDailyBonusLastDate(currentTimeTicks);
		PrefsKeysDailyBonus.setDailyBonusDayInRow(1);
		PrefsKeysDailyBonus.setDailyBonusCollected(false);
		return true;
	}
	#endregion


	#region REWARDS

	public class DailyBonusReward {
		public bool gold;
		public int value;

		public DailyBonusReward(bool gold, int value) {
			this.gold = gold;
			this.value = value;
		}
	}

	/// <summary>
	/// Days 1–4 give gold, growing linearly: with the defaults, day 3 gives 250 + 250×2 = 750. Day
	/// 5 gives 3 gems, and any other day gives 0 gold.
	/// </summary>
	public static DailyBonusReward getRewardForDailyBonus( int day ) {
		bool gold = true;
		int value = 0;

		if ( day > 0 && day < 5 )  {
			gold = true;
			value = DailyBonusConfig.BASE_GOLD_REWARD + DailyBonusConfig.GOLD_PER_DAY * (day - 1);
		}

		if ( day == 5 ) {
			gold = false;
			value = DailyBonusConfig.BASE_GEMS_REWARD;
		}

		return new DailyBonusReward(gold, value);
	}

	#endregion


	#region OTHER

	public static void collectReward() {
		// Uses the cached daysInRow, so checkConditions must have run first; with 0 the reward is
		// 0 gold.
		DailyBonusController.DailyBonusReward reward = DailyBonusController.getRewardForDailyBonus(daysInRow);

		if (reward.gold) {
			// Saved values are updated first; the in-scene counters change only when a
			// GameplayResources instance exists.
			PrefsKeysMain.addGoldPositive(reward.value);
			if (GameplayResources.Instance != null) {
				GameplayResources.Instance.addResourcesWithoutPrefs( reward.value, 0 );
			}
		} else {
			PrefsKeysMain.addTotalGemsBought(reward.value);
			if (GameplayResources.Instance != null) {
				GameplayResources.Instance.addResourcesWithoutPrefs( 0, reward.value );
			}
		}
		
		// Clears availability before the collected flag is saved, so the level marks hide on their
		// next poll.
		resetDailyReward();
		PrefsKeysDailyBonus.setDailyBonusCollected(true);

		GameflowController gfc = FindObjectOfType<GameflowController>();
		if ( gfc != null ) {
			gfc.resumeGame();
		}

		DailyBonusCollectible dc = FindObjectOfType<DailyBonusCollectible>();
		if ( dc != null ) {
			Destroy( dc.gameObject );
		}
	}

	public static void deleteDailyRewardPrefs() {
		Debug.Log("Deleted Daily Reward Prefs");
		daysInRow = 0;
		PrefsKeysDailyBonus.deletePrefs();
	}
	
	public static void resetDailyReward() {
		Debug.Log("Reset Daily Reward");
		rewardAvailable = false;
		rewardInLevel = new LevelParams(PrefsKeys.LevelType.None, 0, 0);
	}
	
	public static void setRewardInLevel(LevelParams level) {
		rewardInLevel = level;
	}

	public static LevelParams getRewardInLevel() {
		return rewardInLevel;
	}


	public static void dailyRewardEntered() {
		if ( GameState.MultiplayerMode ) {
			InfoFeedback.Instance.showDailyBonus( daysInRow );
		} else {
			GameflowController gfc = FindObjectOfType<GameflowController>();
			if ( gfc != null ) {
				gfc.showDailyReward();
			}
		}
	}

	#endregion

	#region ACCESSORS
	public static long _Time {
		get { return time; }
	}
	
	#endregion

}
