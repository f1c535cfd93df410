using UnityEngine;

/// <summary>
/// The prompt of the multiplayer menu offering to rejoin the game that was left when the app was
/// paused; PauseTime and RoomName are set in the game scene and read after the menu loads.
/// </summary>
public class ReconnectDialog : MonoBehaviour {

	/// <summary>
	/// Time.realtimeSinceStartup when the app was paused in a game; 0 when there was no pause.
	/// </summary>
	public static float PauseTime { get; set; }

	/// <summary>
	/// Name of the room left on the pause; null when there is none.
	/// </summary>
	public static string RoomName { private get; set; }

	public GameObject panel;
	public UILabel messageLabel;

	/// <summary>
	/// Kept per dialog, because RoomConnectionController calls Reset right after Show and that
	/// clears the static RoomName.
	/// </summary>
	private string roomToRejoin;

	public void Show(string message)
	{
		roomToRejoin = RoomName;
		messageLabel.text = message;
		NGUITools.SetActive(panel, true);
	}

	public void Reset()
	{
		PauseTime = 0f;
		RoomName = null;
	}

	/// <summary>
	/// The previous game is joined like a custom room by name, so RoomConnectionController waits
	/// for the connection and joins it from the master server.
	/// </summary>
	public void Reconnect()
	{
		Close();
		MultiplayerGameConfig.RoomName = roomToRejoin;
		MultiplayerGameConfig.Create = false;
		FindObjectOfType<RoomConnectionController>().TryToConnect();
	}

	public void Close()
	{
		NGUITools.SetActive(panel, false);
	}
}
