/*
 * Static game options shared across the process; TimeChallenge starts true and the other fields
 * start at their defaults.
 */
using UnityEngine;

public static class MultiplayerGameConfig
{
	public static bool Create;
	public static bool Private;
	public static string RoomName;
	public static bool TimeChallenge = true;
}
