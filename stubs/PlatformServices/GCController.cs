// Stand-in for the game's Game Center wrapper: there is no Game Center here, so a reported score is only logged.
using UnityEngine;

public class GCController
{
	public static readonly GCController Instance = new GCController();

	public void reportScore(string leaderboardId, int score)
	{
		Debug.Log("[gamecenter] reportScore " + leaderboardId + " " + score);
	}
}
