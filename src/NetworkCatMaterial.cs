/*
 * Gives each networked cat one material index chosen by the shared NetworkCatMaterialManager and
 * keeps its renderer in step on every client. Awake hooks the component into its PhotonView's
 * serialization and finds the manager. Start registers with the manager and, on the owning client
 * only, asks it for a material. The manager answers through NetworkSetMaterial, which runs
 * setMaterial on the view's owner, and the owner then streams the index to the other clients in
 * OnPhotonSerializeView.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(PhotonView))]
public class NetworkCatMaterial : Photon.PunBehaviour
{

    public Renderer renderer;
    PhotonView photonView;

    NetworkCatMaterialManager networkCatMaterialManager;

    public int materialID = -1;

    void Awake()
    {
        photonView = base.photonView;
        // The IndexOf check keeps the component from being added twice, so it is serialized once
        // per update.
        if (photonView.ObservedComponents.IndexOf(this) < 0)
        {
            photonView.ObservedComponents.Add(this);
        }
        networkCatMaterialManager = FindObjectOfType<NetworkCatMaterialManager>();
    }

    void Start()
    {
        networkCatMaterialManager.RegisterCatMaterialScript(this);
        if (photonView.isMine)
            networkCatMaterialManager.RequestMaterial(photonView.ownerId);
    }

    void OnDestroy()
    {
        networkCatMaterialManager.UnregisterCatMaterialScript(this);
    }

    public void NetworkSetMaterial(int materialID)
    {
        photonView.RPC("setMaterial", photonView.owner, materialID);
    }

    [PunRPC]
    void setMaterial(int materialID)
    {
        MaterialID = materialID;
    }

    public int MaterialID
    {
        get { return materialID; }
        set
        {
            // Equal and out-of-range values are ignored, so the default -1 leaves the renderer
            // untouched until a valid index arrives; with 4 materials, only 0 to 3 are accepted.
            if (materialID != value && value >= 0 && value < networkCatMaterialManager.CatMaterials.Count)
            {
                renderer.material = networkCatMaterialManager.GetMaterialByID(value);
                materialID = value;
            }
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            //We own this player: send the others our data
            stream.SendNext(MaterialID);
        }
        else
        {
            //Network player, receive data
            MaterialID = (int)stream.ReceiveNext();
        }
    }
}
