/// <summary>
/// Matchmaking tier of a player: tier 1 for new or weak players, tier 3 for strong ones, tier 2
/// for the rest. The number is what rooms store and the lobby filter compares (C2 = tier).
/// </summary>
public enum Tier {
	Tier1 = 1,
	Tier2 = 2,
	Tier3 = 3
}
