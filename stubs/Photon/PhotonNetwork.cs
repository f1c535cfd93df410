// Stand-in for PUN's PhotonNetwork: one process is the server; rooms live in memory, answers and callbacks come on the next frame, simulated peers (PHOTON_PEERS) join created rooms, spawn what the local game spawns through Instantiate, and say nothing else.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
	public static int sendRate = 20;
	public static int sendRateOnSerialize = 10;
	public static bool offlineMode;

	static readonly List<Room> rooms = new List<Room>();
	static readonly PhotonPlayer localPlayer = new PhotonPlayer(1, true, "");
	static readonly NetworkingPeer peer = new NetworkingPeer();
	static ConnectionState state = ConnectionState.Disconnected;
	// False while an operation (connect, join, leave) waits for its answer.
	static bool ready;
	static Room currentRoom;
	static CloudRegionCode region = CloudRegionCode.none;
	static PhotonHandler handler;
	// The prefabs the local game instantiated in this room: a simulated peer's own game spawns the same for its player.
	static readonly List<string> instantiated = new List<string>();

	// Incoming answers and events, held while the message queue is paused. Each carries the
	// session it belongs to; a disconnect starts a new session and drops what is still pending.
	struct Incoming
	{
		public int session;
		public Action action;
	}
	static readonly Queue<Incoming> incoming = new Queue<Incoming>();
	static bool queueRunning = true;
	static bool flushScheduled;
	static int session;

	public static ConnectionState connectionState
	{
		get { return state; }
	}

	public static bool connected
	{
		get { return state == ConnectionState.Connected; }
	}

	public static bool connectedAndReady
	{
		get { return state == ConnectionState.Connected && ready; }
	}

	public static bool isMasterClient
	{
		get { return currentRoom != null && currentRoom.masterClientId == localPlayer.ID; }
	}

	public static PhotonPlayer player
	{
		get { return localPlayer; }
	}

	public static Room room
	{
		get { return currentRoom; }
	}

	public static NetworkingPeer networkingPeer
	{
		get { return peer; }
	}

	public static bool isMessageQueueRunning
	{
		get { return queueRunning; }
		set
		{
			queueRunning = value;
			ScheduleFlush();
		}
	}

	// No network: the server is in this process.
	public static int GetPing()
	{
		// Always 0 in this stub, unlike PUN, which reports the measured round-trip time to the
		// server in milliseconds.
		return 0;
	}

	public static void OverrideBestCloudServer(CloudRegionCode code)
	{
		Debug.Log("[photon] region set to " + code);
		region = code;
	}

	public static bool ConnectToBestCloudServer(string gameVersion)
	{
		if (state != ConnectionState.Disconnected)
		{
			Debug.LogWarning("[photon] ConnectToBestCloudServer: already " + state);
			return false;
		}
		Debug.Log("[photon] connecting, version " + gameVersion + ", region " + (region == CloudRegionCode.none ? "best" : region.ToString()));
		if (handler == null)
		{
			GameObject go = new GameObject("PhotonMono");
			handler = go.AddComponent<PhotonHandler>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		state = ConnectionState.Connecting;
		ready = false;
		// With no region set, PUN pings the cloud regions and connects to the fastest one, while
		// this stub takes eu without any ping.
		peer.CloudRegion = region == CloudRegionCode.none ? CloudRegionCode.eu : region;
		Deliver(delegate
		{
			state = ConnectionState.Connected;
			EnterLobby();
			Send("OnConnectedToPhoton", null);
			Send("OnConnectedToMaster", null);
			// This stub sends OnJoinedLobby on every connect and on every return from a room,
			// unlike PUN, which joins the lobby only while autoJoinLobby is true.
			Send("OnJoinedLobby", null);
		});
		return true;
	}

	public static void Disconnect()
	{
		if (state == ConnectionState.Disconnected)
		{
			return;
		}
		Debug.Log("[photon] disconnect");
		LeaveCurrentRoom();
		session++;
		state = ConnectionState.Disconnected;
		ready = false;
		Deliver(delegate { Send("OnDisconnectedFromPhoton", null); });
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!ReadyOnMaster("CreateRoom"))
		{
			return false;
		}
		if (roomName != null && FindRoom(roomName) != null)
		{
			Debug.Log("[photon] CreateRoom " + roomName + ": name taken");
			Deliver(delegate { Send("OnPhotonCreateRoomFailed", Error(ErrorCode.GameIdAlreadyExists, "A game with the specified id already exist.")); });
			return true;
		}
		Room created = new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions ?? new RoomOptions(), typedLobby);
		created.players.Add(localPlayer);
		created.masterClientId = localPlayer.ID;
		rooms.Add(created);
		Debug.Log("[photon] CreateRoom " + created.name);
		ready = false;
		Deliver(delegate
		{
			EnterRoom(created);
			Send("OnCreatedRoom", null);
			Send("OnJoinedRoom", null);
			int peers;
			if (!int.TryParse(Environment.GetEnvironmentVariable("PHOTON_PEERS"), out peers))
			{
				peers = 0;
			}
			for (int i = 0; i < peers; i++)
			{
				Deliver(delegate { PeerJoins(created); });
			}
		});
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!ReadyOnMaster("JoinRoom"))
		{
			return false;
		}
		Room target = FindRoom(roomName);
		if (target == null)
		{
			Debug.Log("[photon] JoinRoom " + roomName + ": no such room");
			Deliver(delegate { Send("OnPhotonJoinRoomFailed", Error(ErrorCode.GameDoesNotExist, "Game does not exist")); });
			return true;
		}
		if (target.isFull)
		{
			Debug.Log("[photon] JoinRoom " + roomName + ": full");
			Deliver(delegate { Send("OnPhotonJoinRoomFailed", Error(ErrorCode.GameFull, "Game full")); });
			return true;
		}
		Join(target);
		return true;
	}

	public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, ExitGames.Client.Photon.MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
	{
		if (!ReadyOnMaster("JoinRandomRoom"))
		{
			return false;
		}
		Room match = null;
		try
		{
			SqlLobbyFilter filter = string.IsNullOrEmpty(sqlLobbyFilter) ? null : SqlLobbyFilter.Parse(sqlLobbyFilter);
			string lobbyName = typedLobby != null ? typedLobby.name : "";
			foreach (Room candidate in rooms)
			{
				if (candidate.visible && !candidate.isFull && candidate.lobbyName == lobbyName
					&& (expectedMaxPlayers == 0 || candidate.maxPlayers == expectedMaxPlayers)
					&& HasProperties(candidate, expectedCustomRoomProperties)
					&& (filter == null || filter.Matches(candidate)))
				{
					match = candidate;
					break;
				}
			}
		}
		catch (FormatException e)
		{
			Debug.LogError("[photon] JoinRandomRoom: bad SQL filter: " + e.Message);
		}
		if (match == null)
		{
			Debug.Log("[photon] JoinRandomRoom: no match");
			Deliver(delegate { Send("OnPhotonRandomJoinFailed", Error(ErrorCode.NoRandomMatchFound, "No match found")); });
			return true;
		}
		Join(match);
		return true;
	}

	public static bool LeaveRoom()
	{
		if (currentRoom == null)
		{
			Debug.LogWarning("[photon] LeaveRoom: not in a room");
			return false;
		}
		Debug.Log("[photon] LeaveRoom " + currentRoom.name);
		LeaveCurrentRoom();
		ready = false;
		Deliver(delegate
		{
			EnterLobby();
			Send("OnLeftRoom", null);
			Send("OnConnectedToMaster", null);
			Send("OnJoinedLobby", null);
		});
		return true;
	}

	// Spawns a prefab from Resources owned by the local player, and the same for each peer in the room.
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		Debug.Log("[photon] Instantiate " + prefabName);
		instantiated.Add(prefabName);
		// Outside a room currentRoom is null and this line throws, unlike PUN, which logs an error
		// and returns null when the client is not in a room.
		foreach (PhotonPlayer p in currentRoom.players.ToArray())
		{
			if (!p.isLocal)
			{
				Spawn(prefabName, position, rotation, p.ID);
			}
		}
		return Spawn(prefabName, position, rotation, localPlayer.ID);
	}

	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int ownerId)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName), position, rotation);
		foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>())
		{
			view.ownerId = ownerId;
		}
		return go;
	}

	// Destroys the objects whose PhotonView that player owns.
	public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
	{
		Debug.Log("[photon] DestroyPlayerObjects " + targetPlayer.ID);
		foreach (PhotonView view in PhotonView.all.ToArray())
		{
			if (view != null && view.ownerId == targetPlayer.ID)
			{
				UnityEngine.Object.Destroy(view.gameObject);
			}
		}
	}

	internal static PhotonPlayer FindPlayer(int id)
	{
		if (currentRoom == null)
		{
			return id == localPlayer.ID ? localPlayer : null;
		}
		return currentRoom.players.Find(p => p.ID == id);
	}

	internal static void Deliver(Action action)
	{
		incoming.Enqueue(new Incoming { session = session, action = action });
		ScheduleFlush();
	}

	// Sends a PUN callback by name to every active GameObject, once each.
	internal static void Send(string message, object argument)
	{
		HashSet<GameObject> reached = new HashSet<GameObject>();
		foreach (UnityEngine.MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			if (behaviour != null && reached.Add(behaviour.gameObject))
			{
				behaviour.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	static void ScheduleFlush()
	{
		if (flushScheduled || !queueRunning || incoming.Count == 0)
		{
			return;
		}
		flushScheduled = true;
		UnityEngine.Engine.NextFrame(Flush);
	}

	// Runs what was waiting at the start of the frame; what those actions queue waits for the next one.
	static void Flush()
	{
		flushScheduled = false;
		int count = incoming.Count;
		try
		{
			while (count-- > 0 && queueRunning)
			{
				Incoming next = incoming.Dequeue();
				if (next.session == session)
				{
					next.action();
				}
			}
		}
		finally
		{
			ScheduleFlush();
		}
	}

	static bool ReadyOnMaster(string operation)
	{
		if (!connectedAndReady || peer.server != ServerConnection.MasterServer)
		{
			Debug.LogError("[photon] " + operation + " failed: not connected and ready on the master server");
			return false;
		}
		return true;
	}

	static void Join(Room target)
	{
		Debug.Log("[photon] joining room " + target.name);
		target.players.Add(localPlayer);
		ready = false;
		Deliver(delegate
		{
			EnterRoom(target);
			Send("OnJoinedRoom", null);
		});
	}

	static void EnterRoom(Room joined)
	{
		currentRoom = joined;
		peer.server = ServerConnection.GameServer;
		ready = true;
	}

	static void EnterLobby()
	{
		peer.server = ServerConnection.MasterServer;
		ready = true;
	}

	// The simulated peers leave with the local player, so the room empties and closes.
	static void LeaveCurrentRoom()
	{
		Room left = currentRoom;
		foreach (Room r in rooms.ToArray())
		{
			if (r == left || r.players.Contains(localPlayer))
			{
				rooms.Remove(r);
			}
		}
		currentRoom = null;
		instantiated.Clear();
	}

	static void PeerJoins(Room target)
	{
		if (currentRoom != target || target.isFull)
		{
			return;
		}
		int id = 1;
		foreach (PhotonPlayer p in target.players)
		{
			id = Math.Max(id, p.ID);
		}
		PhotonPlayer joined = new PhotonPlayer(id + 1, false, "peer" + (id + 1));
		target.players.Add(joined);
		Debug.Log("[photon] simulated player " + joined.ID + " joined " + target.name);
		Send("OnPhotonPlayerConnected", joined);
		foreach (string prefabName in instantiated.ToArray())
		{
			Spawn(prefabName, Vector3.zero, Quaternion.identity, joined.ID);
		}
	}

	static Room FindRoom(string roomName)
	{
		return rooms.Find(r => r.name == roomName);
	}

	static bool HasProperties(Room candidate, ExitGames.Client.Photon.Hashtable expected)
	{
		if (expected == null)
		{
			return true;
		}
		foreach (System.Collections.DictionaryEntry entry in expected)
		{
			if (!candidate.customProperties.ContainsKey(entry.Key) || !Equals(candidate.customProperties[entry.Key], entry.Value))
			{
				return false;
			}
		}
		return true;
	}

	// PUN passes the error to the failure callbacks as { short code, string message }.
	static object[] Error(int code, string message)
	{
		return new object[] { (short)code, message };
	}
}
