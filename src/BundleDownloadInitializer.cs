using UnityEngine;

/// <summary>
/// Awake is empty, so adding this component has no effect.
/// </summary>
public class BundleDownloadInitializer : MonoBehaviour {

	void Awake(){
	}
	
}
