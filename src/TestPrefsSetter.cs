/*
 * Lets you test tiers in edit mode. Ticking calculate pushes the tier flags, the rounds-won count
 * and the hacker flag into the matchmaking configuration and stored preferences. It then reads the
 * selected character's strength and the tier for that strength back into the inspector fields.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestPrefsSetter : MonoBehaviour
{
    
    public bool tier1 = true;
    public bool tier3 = true;

    public bool isHacker = true;
	public bool calculate;
	public int multiGamesWon;
    public int selectedCharacter;
    public float charPower;
    public Tier tier;

    public string sep = "RESULTS_BELOW";

	// Update is called once per frame
	void Update ()
	{
	    if (calculate)
	    {
	        // Cleared first, so each tick of the checkbox runs the block only once.
	        calculate = false;
            MatchmakingConfigData.tier1enabled = this.tier1;
            MatchmakingConfigData.tier3enabled = this.tier3;

	        PrefsKeysMultiplayer.setMultiplayerRoundsWon(multiGamesWon);
            PrefsKeysMultiplayer.setIsHacker(isHacker);
            
            // selectedCharacter is used directly as an index into the characters collection.
            charPower  = PlayerTierManager.getCharacterStrength(MainCharacters.Instance.characters[selectedCharacter]);
            tier = PlayerTierManager.getTierForPlayer(charPower);
	    }
	}
}
