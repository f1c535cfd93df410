/*
 * Holds multiplayer, matchmaking, reward and ping settings as serialized inspector fields.
 * Per-region switches are lists of the nested BoolPerRegion pairs. The class itself only stores
 * these values, and its Update body is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiplayerBackendTest : MonoBehaviour
{

	
	public bool save;
	public bool read;
	
    // Matchmaking configurations

    public bool canConnectToLocked;

    /// <summary>
    /// Separate flags per region; nothing in this class links them to regionsString or to the
    /// per-region lists below.
    /// </summary>
    public bool asia;
    public bool au;
    public bool eu;
    public bool jp;
    public bool us;
	public bool regionsContainEU;

	public bool privateGamesEnabled;
	public bool freePlayEnabled;
	public bool customGamesEnabled;
	
	public bool modifyRegions;
	public string regionsString;
	
	public int requiredMultiRoundsFirstTime; // no influence at this moment

    public float globalPtsMultiplier;
    public bool notificationsEnabled;

    public bool dbEnabled;
    public int dbGems;
    /// <summary>
    /// Reward defaults as set here: 250 gold per player, 225 gold per gem, probability 0.2, and a
    /// minimum of 4 players.
    /// </summary>
    public int goldPerPlayer = 250;
    public float goldPerGem = 225f;
    public float gemsProbability = 0.2f;
    public int minPlayersForGems = 4;




    public bool tier1enabled = true;
    public List<BoolPerRegion> tier1PerRegion = new List<BoolPerRegion>();

    public bool tier3enabled = true;
	public List<BoolPerRegion> tier3PerRegion = new List<BoolPerRegion>();
	
	
	public List<BoolPerRegion> canConnectPerRegion = new List<BoolPerRegion>();
	public List<BoolPerRegion> customGamesPerRegion = new List<BoolPerRegion>();
	public List<BoolPerRegion> privateGamesPerRegion = new List<BoolPerRegion>();
	public List<BoolPerRegion> freePlayPerRegion = new List<BoolPerRegion>();
	
	/// <summary>
	/// Tier 1 has two threshold pairs, A and B: 3 games won with power 2000, and 15 games won with
	/// power 500.
	/// </summary>
	public int maxGamesWonTier1A = 3;
	public float maxCharacterPowerTier1A = 2000;

	public int maxGamesWonTier1B = 15;
	public float maxCharacterPowerTier1B = 500;

	public float minCharacterPowerTier3 = 800;

	public bool multiplayerEnabled = true;
	public int sendRate = 15;
	
	public bool autokickForPing = true;
	/// <summary>
	/// Auto-kick defaults: a ping threshold of 400, an average factor of 2.5 and a time of 10.
	/// Their units are not defined in this class.
	/// </summary>
	public int minPingToKick = 400;
	public float minPingAvgFactor = 2.5f;
	public float minTimeToKick = 10;

    /// <summary>
    /// Serializable, so Unity can show and save lists of these pairs in the inspector.
    /// </summary>
    [System.Serializable]
    public class BoolPerRegion
    {
		public string region;
        public bool isEnabled;
		/// <summary>
		/// Pairs a region string with its on/off flag.
		/// </summary>
		public BoolPerRegion(string r,bool isEnabl)
		{
			region = r;
			isEnabled = isEnabl;
		}
    }
	
	// Update is called once per frame
	void Update ()
	{
	}
}
