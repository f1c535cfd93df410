/*
 * Moves the NetworkGameStateMachine between Freerun, Countdown, Round and Summary, but only on the
 * client that owns the view; elsewhere each handler returns at once. A new player in Freerun
 * starts a Countdown if there are at least two players and the room's C1 property is 1. A
 * disconnect during Countdown that leaves fewer than two players returns to Freerun. Each
 * completed timer advances Countdown to Round and Round to Summary. After Summary, the player
 * count picks Countdown or Freerun. Setting CurrentState sends OnGameStateChanged to the handler
 * on the same object.
 */
using UnityEngine;

// network game state controler is used to manage publicly accessible states
// it ticks the timers (only runs on master client)

[RequireComponent (typeof (PhotonView))]
[RequireComponent (typeof (NetworkGameStateMachine))]

public class NetworkGameStateController : Photon.PunBehaviour
{
    const int MIN_ROUND_PLAYERS = 2;

    NetworkGameStateMachine gameStateMachine;
    NetworkPlayerList playerList;

	void Awake()
	{
        gameStateMachine = GetComponent<NetworkGameStateMachine>();
        playerList = FindObjectOfType<NetworkPlayerList>();
    }

	void OnPlayerRegistered (NetworkPlayer player)
	{
        if (!photonView.isMine) return;

        // C1 is the time-challenge flag that RoomConnector stores as 1 or 0, so rounds start on
        // their own only in time-challenge rooms.
        if (gameStateMachine.CurrentState == NetworkGameState.Freerun && playerList.NumPlayers >= MIN_ROUND_PLAYERS 
            && (int)PhotonNetwork.room.customProperties["C1"] == 1)
        {
            gameStateMachine.CurrentState = NetworkGameState.Countdown;
        }
	}

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        if (!photonView.isMine) return;

        if (gameStateMachine.CurrentState == NetworkGameState.Countdown && playerList.NumPlayers < MIN_ROUND_PLAYERS)
        {
            gameStateMachine.CurrentState = NetworkGameState.Freerun;
        }
    }

	void OnNetworkTimerComplete ()
	{
        if (!photonView.isMine) return;

        if (gameStateMachine.CurrentState == NetworkGameState.Countdown)
        {
            gameStateMachine.CurrentState = NetworkGameState.Round;
        }
        else if (gameStateMachine.CurrentState == NetworkGameState.Round)
        {
            gameStateMachine.CurrentState = NetworkGameState.Summary;
        }
        else if (gameStateMachine.CurrentState == NetworkGameState.Summary)
        {
            // With two or more players the round cycle repeats; with fewer it stops in Freerun.
            if (playerList.NumPlayers >= MIN_ROUND_PLAYERS)
            {
                gameStateMachine.CurrentState = NetworkGameState.Countdown;
            }
            else
            {
                gameStateMachine.CurrentState = NetworkGameState.Freerun;
            }
        }
	}

}
