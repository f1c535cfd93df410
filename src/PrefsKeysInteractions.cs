using UnityEngine;

/// <summary>
/// Finished flags of the saved interactions (CustomTrigger), one per interaction name, or one per
/// name and level for level-exclusive ones: "interaction_door1_finished" and
/// "interaction_House_2_1_door1_finished".
/// </summary>
public static class PrefsKeysInteractions {

	private const string keyBase = "interaction_";
	private const string finished = "_finished";

	private static string interactionKey(string name)
	{
		return keyBase + name + finished;
	}

	private static string interactionKey(string name, LevelParams level)
	{
		return keyBase + level.makeString() + "_" + name + finished;
	}

	/// <summary>
	/// Only a stored 1 reads as true; a missing key is false.
	/// </summary>
	public static bool getInteractionFinished(string name)
	{
		return SimpleCrypt.GetInt(interactionKey(name), 0) == 1;
	}

	public static void setInteractionFinished(string name, bool value)
	{
		SimpleCrypt.SetInt(interactionKey(name), value ? 1 : 0);
	}

	public static bool getInteractionFinished(string name, LevelParams level)
	{
		return SimpleCrypt.GetInt(interactionKey(name, level), 0) == 1;
	}

	public static void setInteractionFinished(string name, bool value, LevelParams level)
	{
		SimpleCrypt.SetInt(interactionKey(name, level), value ? 1 : 0);
	}
}
