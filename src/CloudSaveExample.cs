using UnityEngine;
using BrainCloud.JsonFx.Json;

/// <summary>
/// Holds no behavior; Start is empty.
/// </summary>
public class CloudSaveExample : MonoBehaviour {

	// Use this for initialization
	void Start() {
	}
}
