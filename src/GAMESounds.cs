/// <summary>
/// Names of sound clips and sound groups passed to SoundManager, plus CAPPED_ID, the shared key
/// that footstep and gold pickup sounds are capped under.
/// </summary>
public static class GAMESounds
{
	public static string partialCombo = "ascending_cut";
	public static string completedCombo = "ascending";

	public static string footstepsFloorGroup = "FootstepsFloor";
	public static string footstepsGroundGroup = "FootstepsGround";
	public static string footstepsGrassGroup = "FootstepsGrass";

	public static string CAPPED_ID = "gameSounds";

	public static string goldSound = "gold_sound";
	public static string gemSound = "collectible_2";
}
