// Stand-in for the Photon client library's ExitGames.Client.Photon types that PUN exposes: the property Hashtable and the matchmaking mode.
namespace ExitGames.Client.Photon
{
	public class Hashtable : System.Collections.Hashtable
	{
	}

	public enum MatchmakingMode
	{
		SerialMatching
	}
}
