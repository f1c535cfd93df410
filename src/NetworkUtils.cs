using UnityEngine;

/// <summary>
/// What the multiplayer reports say about the connection: the Photon region, the player's name on
/// Photon, and the error text used when Photon is not connected.
/// </summary>
public static class NetworkUtils {

	public const string NO_PHOTON_CONNECTION_ERROR = "no photon connection";

	/// <summary>
	/// The code of the Photon region connected to ("eu", "us", ...), "none" before a region is
	/// chosen. The per-region settings are keyed by these codes.
	/// </summary>
	public static string CurrentRegion {
		get { return PhotonNetwork.networkingPeer.CloudRegion.ToString(); }
	}

	/// <summary>
	/// The name BrainCloudConnect gives the player on Photon: the e-mail, or "anonymous".
	/// </summary>
	public static string Nickname {
		get { return PhotonNetwork.player.name; }
	}
}
