/*
 * Owns the Photon connection as one persistent object. Connect can override the region and then
 * starts a cloud connection only when disconnected and not in offline mode. Disconnect and
 * connection-failure callbacks pass to TryReconnect, which, if auto-reconnect is on and the
 * disconnect was not requested through Disconnect, waits ReconnectDelay seconds of real time in a
 * coroutine and calls Connect again.
 */
using System.Collections;
using UnityEngine;

public class NetworkConnector : Photon.PunBehaviour
{
	/// <summary>
	/// True after Disconnect and false again after Connect; it keeps a requested disconnect from
	/// starting a reconnect.
	/// </summary>
	private bool disconnected;

	static NetworkConnector instance;
	public static NetworkConnector Instance 
	{
		get
		{
			if(instance == null)
			{
				instance = (NetworkConnector) FindObjectOfType(typeof(NetworkConnector));			
				if(instance == null)
				{
					GameObject go = new GameObject("NetworkConnector");
					instance = go.AddComponent<NetworkConnector>();
				}
				
				DontDestroyOnLoad(instance.gameObject);
			}
			
			return instance;
		}		
	}

	/// <summary>
	/// The first connector becomes the persistent instance; later ones destroy themselves.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void Connect(CloudRegionCode code = CloudRegionCode.none)
	{
        StaticHelpers.Log("Connect");
		disconnected = false;
		if(code != CloudRegionCode.none) PhotonNetwork.OverrideBestCloudServer(code);
		
		// Send rates are applied just before connecting, so they take effect for each new
		// connection.
		if(PhotonNetwork.connectionState == ConnectionState.Disconnected && !PhotonNetwork.offlineMode)
		{
            StaticHelpers.Log("Trying to connect to photon. Chosen region: " + code.ToString());
			PhotonNetwork.sendRate = MultiplayerConfigData.SendRate;
			PhotonNetwork.sendRateOnSerialize = MultiplayerConfigData.SendRate;
			PhotonNetwork.ConnectToBestCloudServer(MultiplayerConfigData.Version);
		}
	}
    
	public void Disconnect()
	{
		disconnected = true;
		PhotonNetwork.Disconnect();
		// Cancels any pending reconnect wait; stopping by name matches the string-started
		// coroutine.
		StopCoroutine("ReconnectIn");
	}
	
	private void TryReconnect()
	{
        StaticHelpers.Log("TryReconnect");
		// Stops an earlier wait and restarts the start time, so only one reconnect countdown runs
		// at a time.
		StopCoroutine("ReconnectIn");
		if(AutoReconnect && !disconnected)
        {
            StaticHelpers.Log("TryReconnect starts coroutine");
			reconectStartTime = Time.realtimeSinceStartup;
			StartCoroutine("ReconnectIn");
        }
	}
	
	public bool AutoReconnect
	{
		get { return autoReconnect; }
		set 
		{ 
			autoReconnect = value; 
			// Turning auto-reconnect on while disconnected connects at once instead of waiting for
			// a callback.
			if(autoReconnect && PhotonNetwork.connectionState == ConnectionState.Disconnected) Connect();
		}
	}
	private bool autoReconnect = true;
	
	float reconectStartTime;
	IEnumerator ReconnectIn()
	{
        // Real time keeps the delay independent of Time.timeScale; the wait is checked once per
        // frame.
        while (Time.realtimeSinceStartup - reconectStartTime < MultiplayerConfigData.ReconnectDelay) 
		{
			yield return null;
		}
		
		Connect();
	}
	
	void OnConnectedToPhoton()
	{
        StaticHelpers.Log("Connected to photon.");
	}
	
	void OnDisconnectedFromPhoton()
	{
		Debug.LogWarning("Disconnected from photon.");
		TryReconnect();
	}
	
	void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		Debug.LogWarning("Failed to connect to photon.");
		TryReconnect();
	}
	
	void OnConnectionFail(DisconnectCause cause)
	{
		Debug.LogWarning("Connection fail.");
		TryReconnect();
	}
	
	void OnJoinedLobby()
	{
        StaticHelpers.Log("Connected to lobby.");
	}

    void OnDestroy()
    {
        StaticHelpers.Log("Destroying NetworkConnector.");
        // A duplicate destroyed in Awake leaves the connection and the live instance untouched.
        if(instance != this) return;
        // Destroying the live instance also drops the connection and clears the singleton, so the next Instance
        // access makes a new one.
        PhotonNetwork.Disconnect();
        instance = null;
    }
}
