/*
 * Shows the remaining round time as mm:ss from the NetworkTimer on the same object. It updates
 * only while the game state is Round; any other state disables it and calls restartRound.
 */
using UnityEngine;

[RequireComponent(typeof(NetworkTimer))]
public class RoundTimer : MonoBehaviour 
{	
	public UILabel TimerLabel;
	
	NetworkTimer networkTimer;
	
	void Awake()
	{
		networkTimer = GetComponent<NetworkTimer>();
	}
	
	void Start()
	{
		// Starts disabled so Update does not write the label until a Round state arrives.
		enabled = false;
	}
	
	void OnGameStateChanged(NetworkGameStateTransition transition)
	{
		if (transition.CurrentState == NetworkGameState.Round)
			enabled = true;
	    else
	    {
	        MultiplayerGameflowController.Instance.restartRound();
			enabled = false;
		}
	}
	
	void Update()
	{
		TimerLabel.text = formatTime(networkTimer.Duration - networkTimer.ElapsedTime);
	}
	
	private string formatTime(float time)
	{
		// Example: 125.7 seconds gives 2 minutes, then 125.7 % 60 = 5.7, which truncates to 5
		// seconds, producing 02:05.
		int minutes = (int)time / 60;
		time %= 60;
		int seconds = (int)time;
		
		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}
}
