/*
 * Forwards entries by objects on the "Player" layer to DailyBonusController.dailyRewardEntered.
 */
using UnityEngine;

public class DailyBonusCollectible : MonoBehaviour {


	void OnTriggerEnter(Collider other) {
		int objectLayer = other.gameObject.layer;

		if ( objectLayer == LayerMask.NameToLayer("Player") ) {
			DailyBonusController.dailyRewardEntered();
		}
	}

}
