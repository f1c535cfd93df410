// Stand-in for PUN's PhotonHandler, the kept object ("PhotonMono") that runs the network loop: at sendRateOnSerialize it has the views this client controls write their observed state.
using UnityEngine;

public class PhotonHandler : Photon.MonoBehaviour
{
	float lastSerialize;

	void Update()
	{
		Room room = PhotonNetwork.room;
		if (room == null || room.playerCount < 2 || !PhotonNetwork.isMessageQueueRunning)
		{
			return;
		}
		if (Time.realtimeSinceStartup - lastSerialize < 1f / Mathf.Max(1, PhotonNetwork.sendRateOnSerialize))
		{
			return;
		}
		lastSerialize = Time.realtimeSinceStartup;
		foreach (PhotonView view in PhotonView.all.ToArray())
		{
			if (view != null && view.isMine)
			{
				view.Serialize();
			}
		}
	}
}
