/*
 * Starts bundle loading through the downloader singleton when this component wakes.
 */
using UnityEngine;

public class BundleDownloadInitializer : MonoBehaviour {

	void Awake(){
		BundleDownloader.Instance.loadOrDownloadBundles(false);
	}
	
}
