using System.Net.NetworkInformation;

/// <summary>
/// Whether the device has a network connection, as the system reports it: some network interface
/// that is up and is not the loopback. Like a reachability check it does not contact any server.
/// </summary>
public static class ConnectionChecker {

	public static bool isConnectedToInternet()
	{
		return NetworkInterface.GetIsNetworkAvailable();
	}
}
