using UnityEngine;

/// <summary>
/// The dialog of the multiplayer menu that shows a connection or room error, with a close button
/// and, when asked for, a retry button that starts the connection again.
/// </summary>
public class ConnectionDialog : MonoBehaviour {

	public GameObject panel;
	public UILabel messageLabel;
	public GameObject retryButton;

	public void Show(string message, bool showRetryButton)
	{
		messageLabel.text = message;
		NGUITools.SetActive(retryButton, showRetryButton);
		NGUITools.SetActive(panel, true);
	}

	/// <summary>
	/// Tries again with the room choice still in MultiplayerGameConfig; RoomConnectionController
	/// waits up to its RetryDelay for the connection before giving up.
	/// </summary>
	public void Retry()
	{
		Close();
		FindObjectOfType<RoomConnectionController>().TryToConnect();
	}

	public void Close()
	{
		NGUITools.SetActive(panel, false);
	}
}
