/// <summary>
/// States of a multiplayer match: free running until enough players are in, a countdown, the
/// round, and the summary after it. Freerun comes first, so a new match starts there.
/// </summary>
public enum NetworkGameState {
	Freerun,
	Countdown,
	Round,
	Summary
}
