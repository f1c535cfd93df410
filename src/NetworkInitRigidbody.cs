using UnityEngine;

// this component is executed on all clients
// it sends the owner's rigidbody position and rotation to newly connected players

[RequireComponent(typeof(PhotonView))]
public class NetworkInitRigidbody : Photon.PunBehaviour
{
    Rigidbody myRigidbody;
    PhotonView photonView;

    bool initialized = false;

    void Awake()
    {
        myRigidbody = GetComponent<Rigidbody>();
        photonView = base.photonView;
    }

    // send initial position to new player
    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        if(photonView.isMine)
            Initialize(myRigidbody.position, myRigidbody.rotation);
    }

    public void Initialize(Vector3 position, Quaternion rotation)
    {
        photonView.RPC("initialize", PhotonTargets.Others, position, rotation);
    }

    [PunRPC]
    void initialize(Vector3 position, Quaternion rotation)
    {
        // Only the first pose received is applied; later ones are ignored.
        if (initialized) return; 

        myRigidbody.position = position;
        myRigidbody.rotation = rotation;
        initialized = true;
    }
}
