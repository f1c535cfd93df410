using UnityEngine;

/// <summary>
/// Puts the player in a matchmaking tier. Tier 1 keeps new players together: few wins with a
/// character up to the 1A power, or more wins with only a weak (1B) character. Tier 3 takes strong
/// characters, and players marked as hackers so they don't meet the others. Everyone else is tier
/// 2. Tiers 1 and 3 can be switched off for the region connected to (MatchmakingConfigData).
/// </summary>
public static class PlayerTierManager {

	/// <summary>
	/// A character's power is the force of its attack.
	/// </summary>
	public static float getCharacterStrength(CharacterData character)
	{
		return character.attackStats.force;
	}

	/// <summary>
	/// Without a strength, the strength of the selected character is used.
	/// </summary>
	public static Tier getTierForPlayer(float characterStrength = -1f)
	{
		if (characterStrength < 0f)
		{
			int selected = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0);
			characterStrength = getCharacterStrength(MainCharacters.Instance.characters[selected]);
		}

		string region = NetworkUtils.CurrentRegion;
		bool tier1Enabled = MatchmakingConfigData.GetTier1Enabled(region);
		bool tier3Enabled = MatchmakingConfigData.GetTier3Enabled(region);

		if (PrefsKeysMultiplayer.getIsHacker())
		{
			return tier3Enabled ? Tier.Tier3 : Tier.Tier2;
		}

		int gamesWon = PrefsKeysMultiplayer.getMultiplayerRoundsWon(0);

		if (tier1Enabled)
		{
			if (gamesWon <= MatchmakingConfigData.maxGamesWonTier1A && characterStrength <= MatchmakingConfigData.maxCharacterPowerTier1A)
			{
				return Tier.Tier1;
			}
			if (gamesWon <= MatchmakingConfigData.maxGamesWonTier1B && characterStrength <= MatchmakingConfigData.maxCharacterPowerTier1B)
			{
				return Tier.Tier1;
			}
		}

		if (tier3Enabled && characterStrength >= MatchmakingConfigData.minCharacterPowerTier3)
		{
			return Tier.Tier3;
		}

		return Tier.Tier2;
	}
}
