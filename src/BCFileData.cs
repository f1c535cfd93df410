using UnityEngine;

/// <summary>
/// One entry of the brainCloud file list, as BrainCloudFiles.makeFileDataFromJson fills it from
/// the "fileDetails" array. A field whose key is missing keeps its starting value here, so the
/// strings start empty rather than null.
/// </summary>
[System.Serializable]
public class BCFileData {

	public string gameId = string.Empty;
	public string fileId = string.Empty;
	public string shortName = string.Empty;
	public string fileName = string.Empty;
	public string type = string.Empty;
	public string subType = string.Empty;
	public string category = string.Empty;
	public int fileSize = 0;
	/// <summary>
	/// Upload time as the backend sends it, in milliseconds since 1970.
	/// </summary>
	public long dateUploaded = 0;
	public string relativeUrl = string.Empty;
	public string absoluteUrl = string.Empty;
	public string md5Hash = string.Empty;
}
