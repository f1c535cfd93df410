using UnityEngine;

/// <summary>
/// Flags of the level being played (paused, time challenge phases, cinematic, scene initialized)
/// plus the static mode flags that outlive scenes. The instance belongs to its scene, so every
/// scene starts with its flags cleared; StartState sets them for a new level.
/// </summary>
public class GameState : MonoBehaviour {

	private static GameState instance;

	public static GameState Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<GameState>();
				if (instance == null) {
					GameObject go = new GameObject("GameState");
					instance = go.AddComponent<GameState>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// True from the multiplayer button in the main menu until the player goes back to single play.
	/// </summary>
	public static bool MultiplayerMode = false;

	/// <summary>
	/// True when the customization tutorial was opened from the tutorial prompt before multiplayer.
	/// </summary>
	public static bool TutorialFromMultiplayer = false;

	public bool pausedGame;
	public bool cinematicAcive;
	public bool initializedScene;
	public bool parentSwitched;

	/// <summary>
	/// The countdown before a challenge runs, then the challenge itself, then its end until the
	/// result popup is closed.
	/// </summary>
	public bool timeChallengeStarting;
	public bool timeChallenge;
	public bool timeChallengeFinished;

	/// <summary>
	/// Resets the flags for a level that is starting; timeChallenge is set when the level was
	/// opened to play a time challenge right away.
	/// </summary>
	public void StartState(bool timeChallenge)
	{
		this.timeChallenge = timeChallenge;
		timeChallengeStarting = false;
		timeChallengeFinished = false;
		pausedGame = false;
		cinematicAcive = false;
		initializedScene = false;
		parentSwitched = false;
	}
}
