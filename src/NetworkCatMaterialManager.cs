/*
 * Hands out material indexes from CatMaterials so that no two registered cats hold the same one.
 * Every NetworkCatMaterial registers and unregisters itself here. A request goes by RPC to this
 * view's owner, which gathers the indexes no registered cat holds, picks one at random and sends
 * it to the requesting player's cat through NetworkSetMaterial.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PhotonView))]
public class NetworkCatMaterialManager : Photon.PunBehaviour
{
    PhotonView photonView;

    public List<Material> CatMaterials = new List<Material>();

    List<NetworkCatMaterial> networkCatMaterials = new List<NetworkCatMaterial>();

    NetworkPlayerList playerList;

    void Awake()
    {
        photonView = base.photonView;
        playerList = FindObjectOfType<NetworkPlayerList>();
    }

    public void RegisterCatMaterialScript(NetworkCatMaterial script)
    {
        networkCatMaterials.Add(script);
    }

    public void UnregisterCatMaterialScript(NetworkCatMaterial script)
    {
        networkCatMaterials.Remove(script);
    }

    public void RequestMaterial(int playerID)
    {
        photonView.RPC("requestMaterial", photonView.owner, playerID);
    }

    [PunRPC]
    void requestMaterial(int playerID)
    {
        List<int> availableMaterials = new List<int>();

        for (int i = 0; i < CatMaterials.Count; i++)
        {
            availableMaterials.Add(i);
        }

        foreach (NetworkCatMaterial material in networkCatMaterials)
        {
            // Removing -1 or an index not in the list changes nothing; with 3 materials and cats
            // holding 0 and 2, only 1 is left.
            availableMaterials.Remove(material.MaterialID);
        }

        // When every index is taken, nothing is sent and the requesting cat keeps its current
        // index.
        if (availableMaterials.Count > 0)
        {
            playerList.GetNetworkPlayerByID(playerID).GetComponent<NetworkCatMaterial>().NetworkSetMaterial(availableMaterials[Random.Range(0, availableMaterials.Count)]);
        }
    }

    public Material GetMaterialByID(int id)
    {
        return CatMaterials[id];
    }
}
