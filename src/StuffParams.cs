using UnityEngine;

/// <summary>
/// Saved state of one item (a character, hat, collar, glasses or shoes). The fields are the keys of
/// its cloud record (CloudStuffKeys); PrefsKeys reads and writes them under the type and number.
/// </summary>
[System.Serializable]
public class StuffParams {

	public PrefsKeys.StuffType type;
	public int number;
	public bool visible;
	public bool unlocked;
	public bool purchased;
	public bool used;

	/// <summary>
	/// The type name followed by the number, e.g. "Hat3": the same key the cloud import matches
	/// items by.
	/// </summary>
	public string id {
		get { return type.ToString() + number.ToString(); }
	}
}
