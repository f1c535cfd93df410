/*
 * Acts on every client when the state machine sends OnGameStateChanged. Only the view's owner
 * starts the NetworkTimer, whose completion drives the controller's next transition. Every client
 * resets players and scene when a round cycle begins or a summary ends, locks players outside
 * Freerun and Round, and reports the start of each round.
 */
using UnityEngine;

// network game state handler is used to set timers for game states, reset map, etc 
// this is component is executed on all players

[RequireComponent (typeof (NetworkGameStateMachine))]
[RequireComponent (typeof (PhotonView))]

// Works on all clients
// Handles prop, map and point status resyncing
// Starts network timer on master client

public class NetworkGameStateHandler : Photon.PunBehaviour {
	const float COUNTDOWN_TIME = 3.0f;
	/// <summary>
	/// Static rather than const because Awake replaces it with MultiplayerConfigData.RoundTime, so
	/// the 60 seconds apply only until the first Awake.
	/// </summary>
	static float ROUND_TIME = 60.0f;
	const float SUMMARY_TIME = 5.0f;

    NetworkTimer timer;
    NetworkReset reset;
    PlayerLock playerLock;

    void Awake()
    {
        // The timer and the player lock are looked up on this GameObject, the reset anywhere in
        // the scene.
        timer = GetComponent<NetworkTimer>();
        reset = FindObjectOfType<NetworkReset>();
        playerLock = GetComponent<PlayerLock>();

        ROUND_TIME = MultiplayerConfigData.RoundTime;
    }


	void OnGameStateChanged(NetworkGameStateTransition transition)
	{
		StaticHelpers.Log("Transition: " + transition.PreviousState + " -> " + transition.CurrentState);

		if (photonView.isMine)
		{
			switch (transition.CurrentState)
			{
				case NetworkGameState.Countdown:
					timer.StartTimer(COUNTDOWN_TIME);
					break;
				case NetworkGameState.Round:
					timer.StartTimer(ROUND_TIME);
					break;
				// Freerun has no case, so no timer runs there and it ends only on the controller's
				// player-count checks.
				case NetworkGameState.Summary:
					timer.StartTimer(SUMMARY_TIME);
					break;
			}
		}

        if (CheckTransition(transition, NetworkGameState.Freerun, NetworkGameState.Countdown))
        {
            reset.ResetAll();
        }
        else if (transition.PreviousState == NetworkGameState.Summary)
        {
            reset.ResetAll();
        }

		if (transition.CurrentState == NetworkGameState.Freerun 
            || transition.CurrentState == NetworkGameState.Round)
		{
			// Players move freely in both states; the flag is true only for Round.
			playerLock.Unlock(transition.CurrentState == NetworkGameState.Round);
		}
		else
		{
			playerLock.Lock();
		}


		if (transition.CurrentState == NetworkGameState.Round)
		{
			// C0 holds the level string that RoomConnector wrote with makeString.
			string levelName = (string)PhotonNetwork.room.customProperties["C0"];
			var level = Levels.Instance.getLevelByString(levelName);

			MultiplayerPrefsAndReporting.roundStarted(PhotonNetwork.room.playerCount, level);
		}
	}


	#region Actual transition checking

    bool CheckTransition(NetworkGameStateTransition transition, NetworkGameState previousState, NetworkGameState currentState)
    {
        if (transition.PreviousState == previousState && transition.CurrentState == currentState)
        {
            return true;
        }
        return false;
    }

	#endregion
}
