/*
 * Runs the menu side of joining a multiplayer game. Start shows any error left in the static
 * ErrorMsg once, as a reconnect offer if the app was paused shortly before, or otherwise as a
 * plain dialog. TryToConnect waits for Photon, then either creates or joins a named room through
 * RoomConnector or quick-plays a random level. If Photon is not ready it shows a disconnected
 * dialog. Photon callbacks hide the loading bar and report failures. On joining a room, the
 * callback pauses message handling and loads the level named in the room's C0 property.
 */
using UnityEngine;
using System.Collections;
using System;

public class RoomConnectionController : MonoBehaviour
{
    public static string ErrorMsg;

    public ConnectionDialog ConnectionDialog;
    public ReconnectDialog ReconnectDialog;
    public float RetryDelay = 2.0f;

    private void Awake()
    {
        // WaitForSeconds in tryShowDialog runs on scaled time, so a time scale left at 0 would
        // stop that wait from ever ending.
        Time.timeScale = 1.0f;
    }

    private void Start()
    {
        StartCoroutine(tryShowDialog());
    }

    IEnumerator tryShowDialog()
    {
        var errorToDisplay = ErrorMsg;
        if (errorToDisplay != null && errorToDisplay != String.Empty)
        {
            // Cleared before showing, so each error appears once.
            ErrorMsg = null;
            // PauseTime above 1 means a pause was recorded; if the app was paused at 100 s and is
            // resumed at 120 s, the 20 s gap is under 30 and the reconnect offer appears, while at
            // 140 s nothing is shown.
            if (ReconnectDialog.PauseTime > 1.0f)
            {
                yield return new WaitForSeconds(1);
                var pausedTime = Time.realtimeSinceStartup - ReconnectDialog.PauseTime;
                if (pausedTime < 30.0f)
                {
                    ReconnectDialog.Show(errorToDisplay);
                }
            }
            else
            {
                ConnectionDialog.Show(errorToDisplay, false);
            }
        }
        // The reconnect state is cleared on every path, with or without an error.
        ReconnectDialog.Reset();
        yield return null;
    }

    public void TryToConnect(LevelParams level = null)
    {
        StartCoroutine(tryToConnect(level));
    }

    IEnumerator tryToConnect(LevelParams level = null)
    {
        InfoFeedback.Instance.showLoadingBar(8f);

        if (!PhotonNetwork.connectedAndReady)
        {
            // Real time is used so the delay holds at any time scale; the loop does not end early
            // on connecting, so it always waits the full RetryDelay.
            var before = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup - before < RetryDelay)
            {
                yield return null;
            }
        }

        // Room creation and matchmaking require a connection to the master server, so other server
        // states fall through to the error branch.
        if (PhotonNetwork.connectedAndReady && PhotonNetwork.networkingPeer.server == ServerConnection.MasterServer)
        {
            // A non-empty RoomName selects a custom room; an empty or null one selects quick play.
            if (MultiplayerGameConfig.RoomName != string.Empty && MultiplayerGameConfig.RoomName != null)
            {
                if (MultiplayerGameConfig.Create)
                {
                    NetworkAnalyticsHelper.Instance.TryCreate();

                    FindObjectOfType<RoomConnector>().CreateCustom(level, 
                        MultiplayerGameConfig.TimeChallenge, 
                        MultiplayerGameConfig.Private,
                        MultiplayerGameConfig.RoomName, 
                        PlayerTierManager.getTierForPlayer());
                }
                else
                {
                    NetworkAnalyticsHelper.Instance.TryJoin();
                    FindObjectOfType<RoomConnector>().JoinCustom(MultiplayerGameConfig.RoomName);
                }
            }
            else
            {
                // The random level is passed along as the fallback RoomConnector uses if no
                // matching room is found.
                var randomedLevel = Matchmaking.getRandomLevel();
                NetworkAnalyticsHelper.Instance.TryRandom(randomedLevel);

                MultiplayerPrefsAndReporting.quickPlayClicked_tryToJoinRoom(PhotonNetwork.connectedAndReady,
                                                                            NetworkUtils.CurrentRegion,
                                                                            PhotonNetwork.GetPing(),
                                                                            NetworkUtils.Nickname);
                
                FindObjectOfType<RoomConnector>().ConnectToRandom(Matchmaking.getAvailableLevels(),
                                                                  randomedLevel,
                                                                  PlayerTierManager.getTierForPlayer());
            }
        }
        else
        {
            MultiplayerPrefsAndReporting.quickPlayClicked_error(PhotonNetwork.connectedAndReady,
                                                                NetworkUtils.CurrentRegion,
                                                                PhotonNetwork.GetPing(),
                                                                NetworkUtils.Nickname,
                                                                NetworkUtils.NO_PHOTON_CONNECTION_ERROR,
                                                                0);

            ConnectionDialog.Show(Localization.Get("disconnected from server"), false);
        }
        yield return null;
    }

    void OnJoinedRoom()
    {
        AdDisplayer ad = FindObjectOfType<AdDisplayer>(); 
        if (ad != null)
            ad.cancelAdDisplay();
        
        InfoFeedback.Instance.hideLoading();

        // Incoming messages stay queued while the level loads; RoomConnectionHandler.Start turns
        // the queue back on in the loaded scene.
        PhotonNetwork.isMessageQueueRunning = false;


        var room = PhotonNetwork.room;
        string levelName = (string)room.customProperties["C0"];
        var level = Levels.Instance.getLevelByString(levelName);

        NetworkAnalyticsHelper.Instance.TryLoadLevel(level);
        Levels.Instance.loadLevel(level, true, false);

    }

    void OnDisconnectedFromPhoton()
    {
        InfoFeedback.Instance.hideLoading();
    }

    void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        InfoFeedback.Instance.hideLoading();
        ConnectionDialog.Show(Localization.Get("Room with this name already exists"), false);
    }

    void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        InfoFeedback.Instance.hideLoading();

        var errorCode = int.Parse(codeAndMsg[0].ToString()); // http://doc-api.photonengine.com/en/unity/current/class_photon_1_1_photon_networking.html#a883218aeb3629c3ffe63f840d378829f
        // Error codes other than full or missing room only hide the loading bar, with no dialog.
        if (errorCode == ErrorCode.GameFull)
            ConnectionDialog.Show(Localization.Get("Room is full"), false);
        else if (errorCode == ErrorCode.GameDoesNotExist)
            ConnectionDialog.Show(Localization.Get("Room does not exist"), false);
    }
}
