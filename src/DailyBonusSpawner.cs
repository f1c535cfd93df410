/*
 * On Start, spawns the daily reward at this transform when the bonus is ready: only in the active
 * level matching the recorded reward level, or, when no reward level is set, only in multiplayer
 * mode.
 */
using UnityEngine;

public class DailyBonusSpawner : MonoBehaviour {

	public Object dailyReward;

	void Start () {
		if ( DailyBonusController.DailyBonusReady ) {
			LevelParams level = Levels.Instance.getActiveLevel();
			if ( DailyBonusController.getRewardInLevel().type != PrefsKeys.LevelType.None ) {
				if ( level.type == DailyBonusController.getRewardInLevel().type && level.number == DailyBonusController.getRewardInLevel().number && level.partNumber == DailyBonusController.getRewardInLevel().partNumber ) {
					Instantiate( dailyReward, transform.position, transform.rotation );
				}
			} else if ( GameState.MultiplayerMode ) {
				Instantiate( dailyReward, transform.position, transform.rotation );
			}
		}
	}
}
