// Stand-in for PUN's plain types (players, rooms, options, lobbies, codes, streams): values kept as the in-memory server sets them.
using System;
using System.Collections.Generic;

public enum CloudRegionCode
{
	eu,
	us,
	asia,
	jp,
	au,
	usw,
	sa,
	cae,
	kr,
	@in,
	none
}

public enum ConnectionState
{
	Disconnected,
	Connecting,
	Connected
}

// Nothing here ever fails to connect, so no cause is ever given.
public enum DisconnectCause
{
}

public enum ServerConnection
{
	MasterServer,
	GameServer
}

public enum LobbyType
{
	SqlLobby
}

public enum PhotonTargets
{
	All,
	Others,
	MasterClient,
	AllBuffered,
	AllViaServer
}

public static class ErrorCode
{
	public const int GameDoesNotExist = 32758;
	public const int GameFull = 32765;
	public const int NoRandomMatchFound = 32760;
	public const int GameIdAlreadyExists = 32766;
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class NetworkingPeer
{
	public ServerConnection server;
	// The region connected to; every region is this one process, so the best of them is the first.
	public CloudRegionCode CloudRegion;
}

public class PhotonPlayer
{
	public readonly int ID;
	public readonly bool isLocal;
	public string name;

	internal PhotonPlayer(int id, bool isLocal, string name)
	{
		ID = id;
		this.isLocal = isLocal;
		this.name = name;
	}
}

public class TypedLobby
{
	public string name;
	public LobbyType type;

	public TypedLobby(string name, LobbyType type)
	{
		this.name = name;
		this.type = type;
	}
}

public class RoomOptions
{
	public byte maxPlayers;
	public bool isVisible = true;
	public ExitGames.Client.Photon.Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class Room
{
	public readonly string name;
	// 0 means no limit.
	public readonly int maxPlayers;
	public readonly bool visible;
	public readonly ExitGames.Client.Photon.Hashtable customProperties;

	internal readonly string lobbyName;
	internal readonly string[] lobbyKeys;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int masterClientId;

	internal Room(string name, RoomOptions options, TypedLobby lobby)
	{
		this.name = name;
		maxPlayers = options.maxPlayers;
		visible = options.isVisible;
		customProperties = new ExitGames.Client.Photon.Hashtable();
		if (options.customRoomProperties != null)
		{
			foreach (System.Collections.DictionaryEntry entry in options.customRoomProperties)
			{
				customProperties[entry.Key] = entry.Value;
			}
		}
		lobbyName = lobby != null ? lobby.name : "";
		lobbyKeys = options.customRoomPropertiesForLobby ?? new string[0];
	}

	public int playerCount
	{
		get { return players.Count; }
	}

	internal bool isFull
	{
		get { return maxPlayers > 0 && players.Count >= maxPlayers; }
	}
}

public class PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly double timestamp;
	public readonly PhotonView photonView;

	internal PhotonMessageInfo(PhotonPlayer sender, double timestamp, PhotonView photonView)
	{
		this.sender = sender;
		this.timestamp = timestamp;
		this.photonView = photonView;
	}
}

// Values written with SendNext are read back in the same order with ReceiveNext.
public class PhotonStream
{
	readonly Queue<object> values = new Queue<object>();
	readonly bool writing;

	internal PhotonStream(bool writing)
	{
		this.writing = writing;
	}

	public bool isWriting
	{
		get { return writing; }
	}

	public void SendNext(object value)
	{
		values.Enqueue(value);
	}

	public object ReceiveNext()
	{
		return values.Dequeue();
	}
}
