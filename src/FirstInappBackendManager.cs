using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using brainCloudNS;

public class FirstInappBackendManager : MonoBehaviour
{	
	public Texture2D firstOfferTexture;
	public Texture2D nextOfferTexture;


	public	bool	firstReady = false;
	public	bool	nextReady = false;
	float tryDownloadTime;
	
	//singleton

	private static FirstInappBackendManager instance;
	public static FirstInappBackendManager Instance {
		get {
			if (instance == null) {
				instance = GameObject.FindObjectOfType <FirstInappBackendManager> ();
				if (instance == null) {
					GameObject container = new GameObject ("FirstInappBackendManager");
					instance = container.AddComponent<FirstInappBackendManager> ();
				}
				
				if (instance != null) {
					DontDestroyOnLoad (instance.gameObject);
				}
			}
			return instance;
		}
	}


	private void locateOrDownloadGraphics () {
		string firstPictureName = FirstInapBackendConfig.firstTextureNameBase;
		string nextPictureName = FirstInapBackendConfig.nextTextureNameBase;
		
		if (checkIfPictureExists (firstPictureName)) {
			StaticHelpers.Log("<color=orange>firstexist</color>");
			saveTextureAsReady (true, LoadImage (Application.persistentDataPath+"/"+firstPictureName));
		} else {
			StaticHelpers.Log("<color=orange>first not exist</color>");
			StartCoroutine (loadTexture (true));
		}
		
		if (checkIfPictureExists (nextPictureName)) {
			saveTextureAsReady (false, LoadImage (Application.persistentDataPath+"/"+nextPictureName));
		} else {
			StartCoroutine (loadTexture (false));
		}
	}

	public void		LocateOrDownloadTexturesForOffer (){
		StaticHelpers.Log("<color='orange'>LocateOrDownloadTexturesForOffer</color>");
		tryDownloadTime = Time.realtimeSinceStartup;
		locateOrDownloadGraphics ();
	}


	IEnumerator loadTexture (bool isFirst) {
		string firstPictureName = FirstInapBackendConfig.firstTextureNameBase;
		string nextPictureName = FirstInapBackendConfig.nextTextureNameBase;
		while(!BrainCloudFiles.Instance.filesDownloaded && Time.realtimeSinceStartup < tryDownloadTime + 12.0f){
			yield return null;
		}
		
		if (BrainCloudFiles.Instance.filesDownloaded) {
			if (isFirst) {
				downloadImgIfExists (firstPictureName, isFirst);
			} else {
				downloadImgIfExists (nextPictureName, isFirst);
			}
		}

		yield break;
	}



	void saveTextureAsReady (bool isFirst, Texture2D texture) {
		StaticHelpers.Log("<color=red> saveTextureAsReady </color>");
		if (isFirst) {
			firstReady = true;
			firstOfferTexture = texture;
		} else {
			nextReady = true;
			nextOfferTexture = texture;
		}
		
		if (firstReady && nextReady && firstOfferTexture != null && nextOfferTexture != null) {
			StaticHelpers.Log("<color=red> SET OFFER !! </color>");
			SetOffer ();
		}
	}



	void SetOffer () {
		Debug.Log ("<color=cyan> SetOffer </color>");

		FirstInappOfferConfig.showSpecialOffer = false;

		FirstInappOfferConfig.setInappOffers(firstOfferTexture, FirstInapBackendConfig.firstGems, FirstInapBackendConfig.firstGold, FirstInapBackendConfig.firstAddStuff, FirstInapBackendConfig.firstStuffType, FirstInapBackendConfig.firstStuffIndex
		                                     ,nextOfferTexture,	FirstInapBackendConfig.nextGems, FirstInapBackendConfig.nextGold, FirstInapBackendConfig.nextAddStuff, FirstInapBackendConfig.nextStuffType, FirstInapBackendConfig.nextStuffIndex);
		
		FirstInappOfferConfig.showSpecialOffer = FirstInapBackendConfig.showSpecialOffer;
	}


	void downloadImgIfExists (string pictureName, bool isFirst) {
		StaticHelpers.Log("<color='orange'>downloadImgIfExists</color>");
		if(!BrainCloudFiles.Instance.filesDownloaded){
			return;
		}
		StaticHelpers.Log("<color='orange'>downloadImgIfExists 2</color>");
		string fullUrl = BrainCloudFiles.Instance.getFileUrlFromName (pictureName);
		if(fullUrl != null && fullUrl != string.Empty){
			StaticHelpers.Log("<color='orange'>downloadImgIfExists 3</color>");

			StartCoroutine (downloadImg (fullUrl, pictureName, isFirst));

		}

	}

	IEnumerator downloadImg (string fullUrl, string pictureName, bool isFirst) {
		WWW www = new WWW (fullUrl);
		
		while(!www.isDone){
			yield return null;
		}
		
		if (www.error == null) {
			string pathToSaveTo = Application.persistentDataPath +"/"+ pictureName;
			File.WriteAllBytes (pathToSaveTo, www.bytes);
			disableIOSBackupFlag(pathToSaveTo);
			saveTextureAsReady (isFirst, LoadImage (pathToSaveTo));
			StaticHelpers.Log("<color='orange'>LOADED offer FROM WEB</color>");

		} else {
			StaticHelpers.Log("<color='orange'>Error downloading image: "+ www.url +" error: </color>"+ www.error );
		}
		
	}

	
	public static Texture2D LoadImage(string filePath) {
		
		Texture2D tex = null;
		
		if (File.Exists(filePath))     {
			byte[] fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
		}
		
		return tex;
	}
	
	public bool checkIfPictureExists (string pictureName) {
		return File.Exists (Application.persistentDataPath +"/"+ pictureName);
	}
	
	#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void addSkipBackupAttributeToItemAtPath(string path);
	#endif
	
	//SkipBackup
	private void disableIOSBackupFlag(string path) {
		#if UNITY_IPHONE
		addSkipBackupAttributeToItemAtPath(path);
		#endif
	}
}
