/*
 * Times multiplayer connection and room steps and passes the results to
 * MultiplayerPrefsAndReporting. It is a single persistent object: the Try methods and LevelLoaded
 * restart one shared timer, and Photon room callbacks later report success or failure together
 * with the real time since that restart. It also remembers the chosen level, whether a random join
 * found no room, so that a later room join counts as a quick-play creation, and whether a second
 * player has been reported for the current level. Its reports branch on whether
 * MultiplayerGameConfig.RoomName is null, which separates quick play from named custom rooms.
 */
using UnityEngine;

public class NetworkAnalyticsHelper : MonoBehaviour 
{
    static NetworkAnalyticsHelper instance;
	
	/// <summary>
	/// Finds an existing helper or creates one on a new GameObject, and keeps it alive across scene
	/// loads.
	/// </summary>
	public static NetworkAnalyticsHelper Instance 
	{
		get
		{
			if(instance == null)
			{
				instance = (NetworkAnalyticsHelper) FindObjectOfType(typeof(NetworkAnalyticsHelper));			
				if(instance == null)
				{
					GameObject go = new GameObject("NetworkAnalyticsHelper");
					instance = go.AddComponent<NetworkAnalyticsHelper>();
				}
				
				DontDestroyOnLoad(instance.gameObject);
			}
			
			return instance;
		}		
	}
    /// <summary>
    /// Set once the first-other-player report has been sent and cleared by LevelLoaded, so that
    /// report goes out at most once per loaded level.
    /// </summary>
    bool hasSomeoneJoinedCustom = false;
    /// <summary>
    /// Set when a random join fails and cleared by TryRandom; it marks the room that follows as
    /// created by quick play rather than joined.
    /// </summary>
    bool randomNoRoom = false;

    /// <summary>
    /// Starts at float.MaxValue, so GetTime gives a huge negative value until StartTimer has run
    /// once.
    /// </summary>
    float timer = float.MaxValue;

    LevelParams level;

	/// <summary>
	/// The first helper becomes the persistent instance; any later one in a loaded scene destroys
	/// its own GameObject.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}
	}

    #region functions

    /// <summary>
    /// Stores the level to report if quick play ends up creating a room, and resets the no-room
    /// flag for the new attempt.
    /// </summary>
    public void TryRandom(LevelParams backupLevel)
    {
        level = backupLevel;
        randomNoRoom = false;
        StartTimer();
    }

    public void TryJoin()
    {
       
        StartTimer();
    }

    public void TryCreate()
    {
       
        StartTimer();
    }

    /// <summary>
    /// Stores the level so LevelLoaded and LeaveLevel can report it, and times the load from here.
    /// </summary>
    public void TryLoadLevel(LevelParams level) 
    {
        this.level = level;
        StartTimer();
    }

    public void KickedForIdle()
    {
         MultiplayerPrefsAndReporting.kickedForIdle(PhotonNetwork.GetPing(), 
                NetworkUtils.CurrentRegion, 
				NetworkPlayer.MyInstance.avgPing, 
				GetTime());
    }
    #endregion

    private void tryReportFirstPlayer() 
    {
        // Fires only while nothing has been reported yet and the room holds more than one player;
        // a missing local player is reported with ping -1.
        if (!hasSomeoneJoinedCustom && PhotonNetwork.room.playerCount > 1)
        {
            MultiplayerPrefsAndReporting.firstPersonJoinedRoomCreatedByMe(NetworkUtils.CurrentRegion, NetworkPlayer.MyInstance == null ? -1 : NetworkPlayer.MyInstance.avgPing, GetTime(), level, MultiplayerGameConfig.RoomName == null,
                MultiplayerGameConfig.Private, MultiplayerGameConfig.TimeChallenge);
            hasSomeoneJoinedCustom = true;
        }
    }

    public void LevelLoaded() 
    {
        hasSomeoneJoinedCustom = false;
        // The create flag comes from MultiplayerGameConfig.Create for named rooms and from
        // randomNoRoom for quick play; player count is -1 when not in a room.
        MultiplayerPrefsAndReporting.multiplayerLevelLoaded(NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), GetTime(), level, MultiplayerGameConfig.RoomName == null,
            MultiplayerGameConfig.RoomName != null ? MultiplayerGameConfig.Create : randomNoRoom, MultiplayerGameConfig.Private, 
            MultiplayerGameConfig.TimeChallenge, PhotonNetwork.room != null ? PhotonNetwork.room.playerCount : -1);
        // Reports here in case others were already in the room before the load finished, then
        // restarts the timer so LeaveLevel measures time spent in the level.
        tryReportFirstPlayer();
        StartTimer();
    }

    public void LeaveLevel() 
    {
        // Its time is measured from the most recent timer restart, normally LevelLoaded, and the
        // report states whether another player was ever seen.
        MultiplayerPrefsAndReporting.multiplayerLevelExit(NetworkUtils.CurrentRegion, NetworkPlayer.MyInstance.avgPing, GetTime(), level, MultiplayerGameConfig.RoomName == null,
              MultiplayerGameConfig.RoomName != null ? MultiplayerGameConfig.Create : randomNoRoom, MultiplayerGameConfig.Private,
              MultiplayerGameConfig.TimeChallenge, hasSomeoneJoinedCustom, PhotonNetwork.room != null ? PhotonNetwork.room.playerCount : -1);
    }
	
	#region photon functions

    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        tryReportFirstPlayer();
    }

    void OnJoinedRoom()
    {
        // The level is looked up from the room's custom property "C0", so the reports below
        // describe the room actually joined.
        level = Levels.Instance.getLevelByString((string)PhotonNetwork.room.customProperties["C0"]);

        // Four outcomes: quick play that created or joined a room, and a custom room that was
        // created or joined.
        if (MultiplayerGameConfig.RoomName == null)
        {
            if (randomNoRoom)
            {
                MultiplayerPrefsAndReporting.quickPlayClicked_OnCreateRoomSuccess(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
                    GetTime(), level, MultiplayerGameConfig.TimeChallenge);
            }
            else
            {
                MultiplayerPrefsAndReporting.quickPlayClicked_OnJoinRoomSuccess(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
                    GetTime(), PhotonNetwork.room != null ? PhotonNetwork.room.playerCount : -1, level);
            }
        }
        else
        {
            if (MultiplayerGameConfig.Create)
            {
                MultiplayerPrefsAndReporting.createCustomGame_success(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname, MultiplayerGameConfig.RoomName,
                    GetTime(), level);
            }
            else
            {
                MultiplayerPrefsAndReporting.joinCustomGame_success(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname, MultiplayerGameConfig.RoomName,
                    GetTime());
            }
        }
    }

    void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        // codeAndMsg holds the error code at index 0, which is parsed to int, and the message at
        // index 1.
        if (MultiplayerGameConfig.RoomName == null)
        {
            MultiplayerPrefsAndReporting.quickPlayClicked_OnCreateRoomFailed(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
                GetTime(), level, MultiplayerGameConfig.TimeChallenge, codeAndMsg[1].ToString(), int.Parse(codeAndMsg[0].ToString()));
        }
        else
        {
            MultiplayerPrefsAndReporting.createCustomGame_error(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname, MultiplayerGameConfig.RoomName,
                GetTime(), codeAndMsg[1].ToString(), int.Parse(codeAndMsg[0].ToString()));
        }
     
    }

    void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        MultiplayerPrefsAndReporting.joinCustomGame_error(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname, MultiplayerGameConfig.RoomName,
            GetTime(), codeAndMsg[1].ToString(), int.Parse(codeAndMsg[0].ToString()));
    }

    void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        // Set before reporting so that the room joined after the follow-up creation is reported as
        // a quick-play creation; the timer keeps running from TryRandom.
        randomNoRoom = true;
        MultiplayerPrefsAndReporting.quickPlayClicked_OnJoinRoomFailed(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
                GetTime(), codeAndMsg[1].ToString(), int.Parse(codeAndMsg[0].ToString()));
        MultiplayerPrefsAndReporting.quickPlayClicked_tryToCreateRoom(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname,
                GetTime(), level, MultiplayerGameConfig.TimeChallenge);
    }
    #endregion

    /// <summary>
    /// Shared by every report, so each elapsed time is counted from the latest Try call or
    /// LevelLoaded.
    /// </summary>
    void StartTimer() 
    {
        timer = Time.realtimeSinceStartup;
    }

    float GetTime() 
    {
       // Uses real time since startup, which keeps counting while Time.timeScale is zero.
       return Time.realtimeSinceStartup - timer;
    }
}
