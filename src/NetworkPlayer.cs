using UnityEngine;

/// <summary>
/// One player of a multiplayer room, on every client. The owner's copy is MyInstance: it takes the
/// nickname from Photon, keeps the score of the running round from PointController and measures
/// the average ping; nickname and score reach the other clients through the PhotonView. Each copy
/// registers itself with NetworkPlayerList.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class NetworkPlayer : Photon.PunBehaviour
{
	/// <summary>
	/// Seconds between two ping samples.
	/// </summary>
	const float PING_MEASURE_RATE = 1f;

	static NetworkPlayer myInstance;

	public GameObject crown;

	/// <summary>
	/// Mean of the ping samples taken since this player appeared; only measured on the owner.
	/// </summary>
	public float avgPing;

	string nickname;
	int score;

	int pingSamples;
	float pingSum;

	NetworkGameStateMachine gameStateMachine;

	/// <summary>
	/// The local player's copy; null while it has not started yet or after it is destroyed.
	/// </summary>
	public static NetworkPlayer MyInstance
	{
		get { return myInstance; }
	}

	public string Nickname
	{
		get { return nickname; }
	}

	public int Score
	{
		get { return score; }
	}

	void Awake()
	{
		// Registers itself as observed so Photon calls OnPhotonSerializeView.
		if (photonView.ObservedComponents.IndexOf(this) < 0)
		{
			photonView.ObservedComponents.Add(this);
		}
		gameStateMachine = FindObjectOfType<NetworkGameStateMachine>();
	}

	void Start()
	{
		// Done in Start, once the view's owner is known.
		if (photonView.isMine)
		{
			myInstance = this;
			nickname = NetworkUtils.Nickname;
			InvokeRepeating("measurePing", 0f, PING_MEASURE_RATE);
		}
		FindObjectOfType<NetworkPlayerList>().RegisterNetworkPlayer(this);
	}

	void Update()
	{
		// The score follows the points only during a round: RoundTimer zeroes the points as the
		// summary begins, and the summary still has to rank the round's scores.
		if (photonView.isMine && gameStateMachine.CurrentState == NetworkGameState.Round)
		{
			score = PointController.Instance.Points;
		}
	}

	void OnDestroy()
	{
		if (myInstance == this)
		{
			myInstance = null;
		}
	}

	void measurePing()
	{
		pingSum += PhotonNetwork.GetPing();
		pingSamples++;
		avgPing = pingSum / pingSamples;
	}

	public void showCrown(bool show)
	{
		crown.SetActive(show);
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			//We own this player: send the others our data
			stream.SendNext(nickname);
			stream.SendNext(score);
		}
		else
		{
			//Network player, receive data in the order it was written
			nickname = (string)stream.ReceiveNext();
			score = (int)stream.ReceiveNext();
		}
	}
}
