/*
 * Marks one level with the daily bonus icon: every 0.3 seconds it checks whether the bonus is
 * ready, then picks a random level from Matchmaking, shows only that level's icon and records it
 * as the reward level in DailyBonusController. Once a level is marked, the choice stays fixed for
 * the life of this component; on a first launch all icons are hidden.
 */
using UnityEngine;
using System;

public class DailyBonusLevelMark : MonoBehaviour {
	private const float CHECK_CONDITIONS_REPEAT_RATE = 0.3f;

	[Serializable]
	public class DailyBonusLevelData {
		public GameObject markIcon;
		public LevelParams level;
	}
	public DailyBonusLevelData[] levels;


	private static DailyBonusLevelMark instance;
	private bool levelMarked = false;

	public static DailyBonusLevelMark Instance { get { return instance; } }

	void Awake() {
		instance = this;
		showDailyBonus( false );
	}

	void Start() {
		InvokeRepeating( "checkConditions", 0.1f, CHECK_CONDITIONS_REPEAT_RATE );
	}

	private void showDailyBonus( bool show, LevelParams level = null ) {
		if ( show && level != null ) {
			for ( int i = 0; i < levels.Length; i++ ) {
				// Levels match only when type, number and part number are all equal.
				if ( levels[i].level.type == level.type && levels[i].level.number == level.number && levels[i].level.partNumber == level.partNumber ) {
					levels[i].markIcon.SetActive( true );
				} else {
					levels[i].markIcon.SetActive( false );
				}
			}
		} else {
			for ( int i = 0; i < levels.Length; i++ ) {
				levels[i].markIcon.SetActive( false );
			}
		}
	}

	private void checkConditions() {
		if ( PrefsKeysMain.getFirstLaunch() ) {
			showDailyBonus( false );
			return;
		}
		if ( levelMarked ) {
			return;
		}
		if ( DailyBonusController.DailyBonusReady ) {
			LevelParams level = Matchmaking.getRandomLevel();
			showDailyBonus( true, level );
			DailyBonusController.setRewardInLevel( level );
			levelMarked = true;
		} else {
			DailyBonusController.setRewardInLevel( new LevelParams(PrefsKeys.LevelType.None, 0, 0) );
			showDailyBonus( false );
		}
	}
}
