// Stand-in for the game's Everyplay screen-recording wrapper: nothing is recorded; the recording state follows the calls, each logged.
using UnityEngine;

public class EveryplayController : MonoBehaviour
{
	static EveryplayController instance;

	bool recording;
	bool paused;
	bool recordingFinished;

	public static EveryplayController Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("EveryplayController");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<EveryplayController>();
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	// The replayer is the game's EveryplayReplayer, which this assembly cannot see; it shows a replay, and there is none to show here.
	public void setReplayer(object replayer)
	{
	}

	public bool getRecording()
	{
		return recording;
	}

	public bool getRecordingFinished()
	{
		return recordingFinished;
	}

	public void tryToStartRecordingWithRandomThumbnail(int a, int b, int c)
	{
		Debug.Log("[everyplay] startRecording thumbnail " + a + " " + b + " " + c);
		recording = true;
		paused = false;
		recordingFinished = false;
	}

	public void pauseRecording()
	{
		if (recording && !paused)
		{
			Debug.Log("[everyplay] pauseRecording");
			paused = true;
		}
	}

	public void resumeRecording()
	{
		if (recording && paused)
		{
			Debug.Log("[everyplay] resumeRecording");
			paused = false;
		}
	}

	public void restartRecording()
	{
		Debug.Log("[everyplay] restartRecording");
		recording = true;
		paused = false;
		recordingFinished = false;
	}

	public void stopRecording()
	{
		if (recording)
		{
			Debug.Log("[everyplay] stopRecording");
			recording = false;
			paused = false;
			recordingFinished = true;
		}
	}

	public void tryToPlayLastRecording()
	{
		if (recordingFinished)
			Debug.Log("[everyplay] playLastRecording");
	}

	public void removeRecording()
	{
		Debug.Log("[everyplay] removeRecording");
		recordingFinished = false;
	}
}
