/*
 * Registers cloud connection events through CloudPrefsManager when this object awakes.
 */
using UnityEngine;

public class CloudLoginEvents : MonoBehaviour
{
    void Awake()
    {
        CloudPrefsManager.Instance.initConnectEvents();
    }
}
