using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BrainCloud;
using LitJson;

/// <summary>
/// How to use - Brain Cloud Files
/// 
/// Brain Cloud allows tou to store files in S3 linked to your app and game
/// through the admin website. This class gives you access to those assets using the database.
/// 
/// Before accessing the files, you should make sure they are available through this call, which
/// will do a Brain Cloud request to get all the files from the database (which is basically a list with links):
/// 
///	if (BrainCloudFiles.Instance.filesDownloading == false && BrainCloudFiles.Instance.filesDownloaded == false &&  BrainCloudFiles.Instance.filesFailed == false)
///	{
///		// this initiates the call to brain cloud
///		BrainCloudFiles.Instance.getAllFiles();
///	}
/// 
/// When you need the link to a file to download, use this:
/// 
/// string url = BrainCloudFiles.Instance.getFileUrlFromName("FileNameKeyFromBrainCloud.file_extension");
/// 
/// The string sent should be only the name of the file in Brain Cloud, with no additional links or anything.
/// 
/// The data is stored in a list of BrainCloudFile, which you can access through BrainCloudFiles.Instance.files;
/// 
/// You can access the individual files data if you want additional info, if you need that.
/// </summary>

public class BrainCloudFiles : MonoBehaviour 
{
	/// <summary>
	/// Single shared instance, created lazily by Instance and kept alive across scene loads.
	/// </summary>
	private static BrainCloudFiles instance = null;

	public List<BCFileData> files;

	public bool filesDownloading;
	public bool filesDownloaded;
	public bool filesFailed;

	public static BrainCloudFiles Instance
	{
		get
		{
			if (instance == null)
			{
				// Reuses a component already in the scene before creating a new GameObject, so
				// only one instance is normally used.
				instance = GameObject.FindObjectOfType<BrainCloudFiles>();
				
				if (instance == null)
				{
					GameObject gameObject = new GameObject ("BrainCloudFiles");
					instance = gameObject.AddComponent<BrainCloudFiles>();					
				}
				
				DontDestroyOnLoad(instance.gameObject);

				// The state flags and list are reset only on the first access; later calls return
				// the existing state.
				instance.filesDownloading = false;
				instance.filesDownloaded = false;
				instance.filesFailed = false;
				instance.files = new List<BCFileData>();
			}
			return instance;
		}
	}

    public void getAllFiles()
    {
        // Stays true until one of the callbacks runs; callers check this flag to avoid starting a
        // second request.
        filesDownloading = true;

		BrainCloudAnalytics.reportReadFilesTry();

		BrainCloudWrapper.GetBC().S3HandlingService.GetFileList(null, FilesSuccess_Callback, FilesFailure_Callback, null);
    }

    private void FilesSuccess_Callback(string responseData, object cbObject) 
	{
		BrainCloudAnalytics.reportReadFilesSuccess();

        filesDownloading = false;
        // The flags are set before parsing, so filesDownloaded is true even when the response has
        // no "data" or "fileDetails".
        filesDownloaded = true;
        filesFailed = false;

        JsonData jsonData = JsonMapper.ToObject(responseData);
        if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, "data"))
        {
            JsonData dataData = jsonData["data"];
            System.Collections.IDictionary dataDictionary = BrainCloudJsonHelper.getDictionaryFromJsonData(dataData);
            if (BrainCloudJsonHelper.JsonDataContainsKey(dataData, "fileDetails"))
            {
                JsonData detailsData = dataData["fileDetails"];
                int detailsDataCount = detailsData.Count;
                if (detailsDataCount > 0)
                {
                    for (int i = 0; i < detailsDataCount; i++)
                    {
                        JsonData dataCurrentDetailData = detailsData[i];
                        // Entries are appended without clearing the list, so calling getAllFiles
                        // again after a success would add duplicate entries.
                        files.Add(makeFileDataFromJson(dataCurrentDetailData));
                    }
                }
            }

        }
        else
        {
            // The connector scene is advanced here only when the response has no "data" section.
            if (Application.loadedLevelName == SceneManager.backendConnector)
            {
                BrainCloudConnect.Instance.loadNextSceneAfterConnector();
            }
        }
    }

    private void FilesFailure_Callback(int statusCode, int reasonCode, string responseData, object cbObject) 
    {
		BrainCloudAnalytics.reportReadFilesError(statusCode, reasonCode);

        // After a failure filesFailed stays true until a later success, so the usage check in the
        // summary above will not retry on its own.
        filesDownloading = false;
        filesDownloaded = false;
        filesFailed = true;
    }

    private BCFileData makeFileDataFromJson(JsonData data)
    {
        System.Collections.IDictionary dataDictionary = BrainCloudJsonHelper.getDictionaryFromJsonData(data);

        BCFileData bcFile = new BCFileData();

        // Each field keeps the value it starts with on BCFileData when its key is missing, null or
        // unparsable.
        bcFile.gameId = getValueIfKeyExists("gameId", data, bcFile.gameId);
        bcFile.fileId = getValueIfKeyExists("fileId", data, bcFile.fileId);
        bcFile.shortName = getValueIfKeyExists("shortName", data, bcFile.shortName);
        bcFile.fileName = getValueIfKeyExists("fileName", data, bcFile.fileName);
        bcFile.type = getValueIfKeyExists("type", data, bcFile.type);
        bcFile.subType = getValueIfKeyExists("subType", data, bcFile.subType);
        bcFile.category = getValueIfKeyExists("category", data, bcFile.category);
        bcFile.fileSize = getValueIfKeyExists("fileSize", data, bcFile.fileSize);
        bcFile.dateUploaded = getValueIfKeyExists("dateUploaded", data, bcFile.dateUploaded);
        bcFile.relativeUrl = getValueIfKeyExists("relativeUrl", data, bcFile.relativeUrl);
        bcFile.absoluteUrl = getValueIfKeyExists("absoluteUrl", data, bcFile.absoluteUrl);
        bcFile.md5Hash = getValueIfKeyExists("md5Hash", data, bcFile.md5Hash);

        return bcFile;
    }

    private string getValueIfKeyExists(string key, JsonData tDictionary, string valueToReplace)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(tDictionary, key))
        {
            // Guards against a key that is present in the JSON but holds a null value.
            if (tDictionary[key] != null)
            {
                valueToReplace = tDictionary[key].ToString();
            }
        }
        return valueToReplace;
    }

    private int getValueIfKeyExists(string key, JsonData tDictionary, int valueToReplace)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(tDictionary, key))
        {
            if (tDictionary[key] != null)
            {
                string newValue = tDictionary[key].ToString();

                int newIntValue = valueToReplace;
                if (int.TryParse(newValue, out newIntValue))
                {
                    return newIntValue;
                }
            }
        }
        return valueToReplace;
    }

    private long getValueIfKeyExists(string key, JsonData tDictionary, long valueToReplace)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(tDictionary, key))
        {
            if (tDictionary[key] != null)
            {
                string newValue = tDictionary[key].ToString();
                
                long newIntValue = valueToReplace;
                // Uses long because values such as fileSize or dateUploaded may exceed the int
                // range.
                if (long.TryParse(newValue, out newIntValue))
                {
                    return newIntValue;
                }
            }
        }
        return valueToReplace;
    }

	public string getFileUrlFromName(string filename)
	{
		// Returns empty until the list has loaded, so callers must treat empty as "not available
		// yet" as well as "not found".
		if (filesDownloaded == false || files.Count < 1)
		{
			return string.Empty;
		}

		int filesCount = files.Count;
		for (int i = 0; i < filesCount; i++)
		{
			// Matches fileName exactly and case-sensitively; the first matching entry wins.
			if (files[i].fileName == filename)
			{
                string url = files[i].absoluteUrl;
                if (url.Contains("http://")
                    && !url.Contains("https://"))
                {
                    url = url.Replace("http://", "https://");
                }

				return url;
			}
		}

		return string.Empty;
	}
}
