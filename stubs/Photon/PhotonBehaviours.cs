// Stand-in for PUN's Photon.MonoBehaviour and Photon.PunBehaviour base classes: callbacks arrive as messages, so overrides and plain methods both receive them.
namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView
		{
			get { return GetComponent<PhotonView>(); }
		}
	}

	public class PunBehaviour : Photon.MonoBehaviour
	{
		public virtual void OnDisconnectedFromPhoton()
		{
		}

		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
		{
		}
	}
}
