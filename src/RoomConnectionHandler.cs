/*
 * Handles the connection while a multiplayer level is running. It resumes Photon's message queue,
 * turns unexpected disconnects into a quit with an error, and leaves the room when destroyed. The
 * master client removes a departed player's objects. When the app goes to sleep, it disconnects on
 * purpose and asks to rejoin the same room.
 */
using UnityEngine;

public class RoomConnectionHandler : Photon.PunBehaviour
{
    MultiplayerGameflowController gameflow;

    private bool intentionalDisconnect;

    private void Awake()
    {
        gameflow = FindObjectOfType<MultiplayerGameflowController>();
    }

    private void Start()
    {
        // Resumes the queue that RoomConnectionController paused on joining, now that this scene's
        // views exist.
        PhotonNetwork.isMessageQueueRunning = true;
    }

    public override void OnDisconnectedFromPhoton()
    {
        // A disconnect started by the pause handler is not reported as an error.
        if (intentionalDisconnect) return;

        gameflow.quitWithError(Localization.Get("disconnected from server"));
        MultiplayerPrefsAndReporting.kickedOnDisconnect(PhotonNetwork.GetPing(),
                                                        NetworkUtils.CurrentRegion,
                                                        NetworkPlayer.MyInstance.avgPing);
    }

    private void OnDestroy()
    {
        if (GameState.MultiplayerMode && PhotonNetwork.room != null)
        {
            StaticHelpers.Log("Leaving a room...");
            PhotonNetwork.LeaveRoom();

        }
    }

    //called on master client
    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (PhotonNetwork.isMasterClient)
        {
            // Only the master client destroys the departed player's networked objects, so this
            // happens once for the room.
            PhotonNetwork.DestroyPlayerObjects(otherPlayer);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)    //app is going to sleep
        {
            if (GameState.MultiplayerMode)
            {
                NetworkAnalyticsHelper.Instance.LeaveLevel();
            }
            
            MultiplayerPrefsAndReporting.kickedOnPause(PhotonNetwork.GetPing(),
                                                       NetworkUtils.CurrentRegion,
                                                       NetworkPlayer.MyInstance.avgPing);

            // The flag must be set before Disconnect so OnDisconnectedFromPhoton skips its error
            // quit.
            intentionalDisconnect = true;
			// The room name is read first because the room is gone once the client disconnects.
			string roomName = PhotonNetwork.room.name; //get name before discounnect
            PhotonNetwork.Disconnect();

            gameflow.quitWithErrorAndReconnect(Localization.Get("would you like to join the previous game?"), roomName);
        }
    }
}
