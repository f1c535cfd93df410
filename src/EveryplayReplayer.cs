using UnityEngine;
using System.Collections;

/// <summary>
/// The replay frame of the pause and record popups: it offers the Everyplay recording of the run.
/// A recording can only be played once stopped, so the frame shows when the recording has finished.
/// Waits use real time, because the game is frozen while these popups are open.
/// </summary>
public class EveryplayReplayer : MonoBehaviour {

	/// <summary>
	/// Seconds the popup stays open before the recording is stopped to make it playable.
	/// </summary>
	const float STOP_RECORDING_DELAY = 1f;

	public GameObject frame;

	/// <summary>
	/// Where the frame sits in each popup (0: pause).
	/// </summary>
	public Transform[] positions;

	/// <summary>
	/// Returns whether there is a replay to offer: replays on, and a recording running or finished.
	/// With stopRecording, the running recording is stopped after STOP_RECORDING_DELAY unless
	/// stopStopCoroutine comes first (the game resumes and the recording goes on).
	/// </summary>
	public bool showReplayerInPosition(int position, bool stopRecording)
	{
		bool valid = ConfigData.EVERYPLAY_ENABLED && PrefsKeysMain.getReplaysOn() && (EveryplayController.Instance.getRecording() || EveryplayController.Instance.getRecordingFinished());

		if(!valid) {
			hideReplayer();
			return false;
		}

		frame.transform.localPosition = positions[position].localPosition;

		if(stopRecording) {
			StartCoroutine("stopRecordingCoroutine");
		}

		StartCoroutine("showFrameCoroutine");

		return true;
	}

	IEnumerator stopRecordingCoroutine()
	{
		float time = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < time + STOP_RECORDING_DELAY) {
			yield return null;
		}

		EveryplayController.Instance.stopRecording();
	}

	IEnumerator showFrameCoroutine()
	{
		while(!EveryplayController.Instance.getRecordingFinished()) {
			yield return null;
		}

		NGUITools.SetActive(frame, true);
	}

	public void stopStopCoroutine()
	{
		StopCoroutine("stopRecordingCoroutine");
	}

	public void stopShowFrameCoroutine()
	{
		StopCoroutine("showFrameCoroutine");
	}

	public void hideReplayer()
	{
		NGUITools.SetActive(frame, false);
	}
}
