/*
 * Photon callback component whose Start is empty; it defines no handlers of its own.
 */
using UnityEngine;

public class RoomAnalytics : Photon.PunBehaviour
{
    void Start()
    {
    }
}
