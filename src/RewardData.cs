using UnityEngine;

/// <summary>
/// A reward set in the inspector for a level or a trigger, or made for a multiplayer place: a
/// level to unlock, an item to unlock or an amount of gold and gems. A level's rewards are given
/// once a new record reaches pointsToUnlock or the stars reach starsToUnlock (0 means not used).
/// </summary>
[System.Serializable]
public class RewardData {

	public enum RewardType
	{
		None,
		Level,
		Stuff,
		Money
	}

	public RewardType type = RewardType.None;

	public int pointsToUnlock;
	public int starsToUnlock;

	/// <summary>
	/// The level a Level reward unlocks.
	/// </summary>
	public LevelParams levelParams;

	/// <summary>
	/// The item a Stuff reward unlocks: its type and its index in that type's list.
	/// </summary>
	public PrefsKeys.StuffType stuffType;
	public int stuffIndex;

	/// <summary>
	/// A Money reward gives gold and gems; with resourcesRandom each non-zero amount is drawn
	/// between its minimum and itself.
	/// </summary>
	public int gold;
	public int gems;
	public bool resourcesRandom;
	public int minGold;
	public int minGems;
}
