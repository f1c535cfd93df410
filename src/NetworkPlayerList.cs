using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Players are added by registration and removed by Photon disconnect callbacks; lookups match the
/// view owner ID.
/// </summary>
public class NetworkPlayerList : Photon.PunBehaviour
{
	public List<NetworkPlayer> players = new List<NetworkPlayer>();
	
	public void RegisterNetworkPlayer(NetworkPlayer player)
	{
		players.Add(player);
		// Sent down this object's hierarchy only, after the player is already in the list.
		BroadcastMessage( "OnPlayerRegistered", player, SendMessageOptions.DontRequireReceiver);
	}
    void OnPhotonPlayerDisconnected(PhotonPlayer disconnectedPlayer)
    {
        Debug.LogWarning("Player: " + disconnectedPlayer.name + " left.");
        foreach (NetworkPlayer player in players)
        {
            if (player.photonView.ownerId == disconnectedPlayer.ID)
            {
                // Breaking right after Remove is required; continuing the foreach over a changed
                // list throws.
                players.Remove(player);
                break;
            }
        }
    }

    public override void OnDisconnectedFromPhoton()
    {
        // Only the first non-local player is removed because the loop must stop after Remove.
        foreach (NetworkPlayer player in players)
        {
            if (player != NetworkPlayer.MyInstance)
            {
                players.Remove(player);
                break;
            }
        }
    }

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
	
	public List<NetworkPlayer> GetNetworkPlayers()
	{
		// Returns the live list, so callers' changes affect the registry.
		return players;
	}
	
	public int NumPlayers
	{
		get { return players.Count; }
	}
}
