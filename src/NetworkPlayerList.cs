/*
 * Keeps the NetworkPlayer objects registered for the current session. Registering announces the
 * player to this GameObject and its children, and lookups match a player by its PhotonView owner
 * id. A departing Photon player's entry is removed, and losing the connection keeps only the local
 * player.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetworkPlayerList : Photon.PunBehaviour
{
	public List<NetworkPlayer> players = new List<NetworkPlayer>();
	
	public void RegisterNetworkPlayer(NetworkPlayer player)
	{
		players.Add(player);
		// Children can react to the new player; with DontRequireReceiver no error occurs when none
		// listens.
		BroadcastMessage( "OnPlayerRegistered", player, SendMessageOptions.DontRequireReceiver);
	}
    void OnPhotonPlayerDisconnected(PhotonPlayer disconnectedPlayer)
    {
        Debug.LogWarning("Player: " + disconnectedPlayer.name + " left.");
        // Removes the first entry owned by the leaving player; the break ends the loop before the
        // changed list can be enumerated again.
        foreach (NetworkPlayer player in players)
        {
            if (player.photonView.ownerId == disconnectedPlayer.ID)
            {
                players.Remove(player);
                break;
            }
        }
    }

    public override void OnDisconnectedFromPhoton()
    {
        // Every non-local player is removed; iterating backwards keeps indices valid after RemoveAt.
        for (int i = players.Count - 1; i >= 0; i--)
        {
            if (players[i] != NetworkPlayer.MyInstance)
            {
                players.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Returns the first player whose PhotonView owner matches, or null if none.
    /// </summary>
    public NetworkPlayer GetNetworkPlayerByID(int ownerID)
    {
        foreach (NetworkPlayer player in players)
        {
            if (player.photonView.ownerId == ownerID)
            {
                return player;
            }
        }
        return null;
    }
	
	/// <summary>
	/// Returns the list itself, so changes made by callers show up here.
	/// </summary>
	public List<NetworkPlayer> GetNetworkPlayers()
	{
		return players;
	}
	
	public int NumPlayers
	{
		get { return players.Count; }
	}
}
