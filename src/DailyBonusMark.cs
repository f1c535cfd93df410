/*
 * Every 0.3 seconds, shows or hides all daily bonus marks to follow
 * DailyBonusController.DailyBonusReady, keeping them hidden on a first launch. Awake hides them
 * before the first check.
 */
using UnityEngine;

public class DailyBonusMark : MonoBehaviour {

	private const float CHECK_CONDITIONS_REPEAT_RATE = 0.3f;

	public GameObject[] dailyBonusMarks;

	private static DailyBonusMark instance;

	public static DailyBonusMark Instance { get { return instance; } }

	void Awake() {
		instance = this;
		showDailyBonus( false );
	}

	void Start() {
		InvokeRepeating( "checkConditions", 0.1f, CHECK_CONDITIONS_REPEAT_RATE );
	}

	private void showDailyBonus( bool show ) {
		for ( int i = 0; i < dailyBonusMarks.Length; i++ ) {
			dailyBonusMarks[i].SetActive( show );
		}
	}
	
	private void checkConditions() {
		if ( PrefsKeysMain.getFirstLaunch() ) {
			showDailyBonus( false );
			return;
		}
		if ( DailyBonusController.DailyBonusReady ) {
			showDailyBonus( true );
		} else {
			showDailyBonus( false );
		}
	}

}
