/*
 * Wraps Photon matchmaking in a single SQL lobby. Every room carries four custom properties: C0 is
 * the level string, C1 the time-challenge flag, C2 the tier and C3 the private flag, and all four
 * are listed for the lobby so random joins can filter on them. ConnectToRandom stores the fallback
 * level and tier before joining. If no room matches, OnPhotonRandomJoinFailed uses them to create
 * an unnamed room. Named rooms are lowercased on both create and join, so names match regardless
 * of case.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomConnector : Photon.PunBehaviour {
    private static string SQL_LOBBY_NAME = "mainSqlLobby";

    private LevelParams backupRandomedLevel;
    private Tier tier;


    public void ConnectToRandom(List<LevelParams> availableLevels, LevelParams backupRandomedLevel, Tier tier) {
		StaticHelpers.Log("Connecting to a random room...");

		// Stored for OnPhotonRandomJoinFailed, which runs later if no matching room exists.
		this.backupRandomedLevel = backupRandomedLevel;
		this.tier = tier;

        TypedLobby sqlLobby = new TypedLobby(SQL_LOBBY_NAME, LobbyType.SqlLobby);
        string sqlLobbyFilter = GetLevelFilter(availableLevels, true, tier, false);

		// The filter accepts only public time-challenge rooms of this tier on one of the available
		// levels.
		PhotonNetwork.JoinRandomRoom(null, 0, ExitGames.Client.Photon.MatchmakingMode.SerialMatching, sqlLobby, sqlLobbyFilter);
    }

	public void CreateCustom(LevelParams level, bool isTimeChallenge, bool isPrivate, string roomName, Tier tier) {
		StaticHelpers.Log("Creating custom room...");

		RoomOptions roomOptions = new RoomOptions();
		// The cast keeps the low 8 bits, so a maxRoomSize above 255 would wrap.
		roomOptions.maxPlayers = (byte)(Levels.Instance.getLevelData(level).multiplayerParams.maxRoomSize);
		roomOptions.isVisible = true;

		roomOptions.customRoomProperties = GetLevelProperties(level, isTimeChallenge, tier, isPrivate);
		roomOptions.customRoomPropertiesForLobby = GetLobbyProperties();

		TypedLobby sqlLobby = new TypedLobby(SQL_LOBBY_NAME, LobbyType.SqlLobby);

		PhotonNetwork.CreateRoom(roomName.ToLower(), roomOptions, sqlLobby);
	}

	public void JoinCustom(string roomName) {
		StaticHelpers.Log("Joining custom room...");
		PhotonNetwork.JoinRoom(roomName.ToLower());
	}

    void OnPhotonRandomJoinFailed(object[] codeAndMsg) {
		StaticHelpers.Log("Creating a random room...");
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.maxPlayers = (byte)(Levels.Instance.getLevelData(backupRandomedLevel).multiplayerParams.maxRoomSize);
        roomOptions.isVisible = true;

        // Rooms created here are time challenge and public, like the filter in ConnectToRandom, so
        // later random joins can find them.
        roomOptions.customRoomProperties = GetLevelProperties(backupRandomedLevel, true, tier, false); 
        roomOptions.customRoomPropertiesForLobby = GetLobbyProperties();

        TypedLobby sqlLobby = new TypedLobby(SQL_LOBBY_NAME, LobbyType.SqlLobby);

        // A null name lets the server choose one.
        PhotonNetwork.CreateRoom(null, roomOptions, sqlLobby);
    }

	void OnJoinedRoom() {
		StaticHelpers.Log("Joined room.");
	}

	void OnPhotonCreateRoomFailed(object[] codeAndMsg) {
		StaticHelpers.Log("Failed to create a room.");
	}

	void OnPhotonJoinRoomFailed(object[] codeAndMsg) {
		StaticHelpers.Log("Failed to join a room.");
	}

    private string[] GetLobbyProperties() {
        return new string[] { "C0", "C1", "C2", "C3" };
    }

    private ExitGames.Client.Photon.Hashtable GetLevelProperties(LevelParams level, bool isTimeChallenge, Tier tier, bool isPrivate)
    {
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();

        roomProperties.Add("C0", level.makeString());
        roomProperties.Add("C1", isTimeChallenge ? 1 : 0);
        roomProperties.Add("C2", (int)tier);
		roomProperties.Add("C3", isPrivate ? 1 : 0);

        return roomProperties;
    }

    private string GetLevelFilter(List<LevelParams> availableLevels, bool isTimeChallenge, Tier tier, bool isPrivate)
    {
        // Example: levels A and B, time challenge, tier 2, public gives (C0 = "A" OR C0 = "B") AND
        // C1 = 1 AND C2 = 2 AND C3 = 0; an empty list leaves the brackets empty.
        string filter = "(";

        for (int i = 0; i < availableLevels.Count; i++)
        {
            filter += "C0 = \"" + availableLevels[i].makeString() + "\"";
            // The separator goes between terms only, never after the last level.
            if (i < availableLevels.Count - 1) filter += " OR ";
        }
        filter += ") AND C1 = " + (isTimeChallenge ? 1 : 0);
        filter += " AND C2 = " + (int) tier;
		filter += " AND C3 = " + (isPrivate ? 1 : 0);

        Debug.LogWarning("FILTER: " + filter);
        return filter;
    }
}
