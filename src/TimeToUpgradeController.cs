/*
 * Decides whether an upgrade popup should push the player to buy character 0 or 1. checkConditions
 * reads the active level, the selected cat, the unlocked characters and gold, then sets static
 * flags. shouldAppear and shouldAppearOnStart read those flags, and savePrefs writes the decision
 * to PrefsKeys. checkDogCondition later clears the saved decision once it is met. The static flags
 * live only for the process lifetime, and the catBought flags are never reset here.
 */
using UnityEngine;

internal static class TimeToUpgradeController
{
	private const bool DEBUG = true;

	private const bool UPGRADE_POPUP_ENABLED = true;

	public const int CHARACTER_FORCED_INDEX_FIRST = 0;

	public const int CHARACTER_FORCED_INDEX_SECOND = 1;

	/// <summary>
	/// The first branch must match all three fields: type, number and partNumber.
	/// </summary>
	private static LevelParams FORCED_LEVEL_FIRST = new LevelParams(PrefsKeys.LevelType.None, 0, 0);

	/// <summary>
	/// Only the number is read, as a lower bound, so any active level numbered 1 or higher takes
	/// the second branch.
	/// </summary>
	private static LevelParams FORCED_LEVEL_SECOND = new LevelParams(PrefsKeys.LevelType.Garden, 1, 0);

	private static bool shouldPopupAppear = false;

	private static bool goldCondition = false;

	private static bool catBought = false;

	private static bool catBought_FIRST = false;

	private static bool catBought_SECOND = false;

	/// <summary>
	/// The force flags are written only on the paths that end with the popup enabled, so after an
	/// early return they can keep stale values. They matter only while shouldPopupAppear is true.
	/// </summary>
	public static bool forceFirstCharacter = false;

	public static bool forceSecondCharacter = false;

	public static bool shouldAppear()
	{
		return TimeToUpgradeController.shouldPopupAppear && (TimeToUpgradeController.forceFirstCharacter || TimeToUpgradeController.forceSecondCharacter);
	}

	/// <summary>
	/// Applies only to the first-character case, and is blocked once catBought_FIRST has been set.
	/// </summary>
	public static bool shouldAppearOnStart()
	{
		return TimeToUpgradeController.shouldPopupAppear && !TimeToUpgradeController.catBought_FIRST && TimeToUpgradeController.forceFirstCharacter;
	}

	/// <summary>
	/// The order of checks matters: the shown-once pref and time-challenge state veto first, then
	/// each branch returns early if the character is in use, a better one is unlocked, or (second
	/// branch only) gold is short. A currentGold of 0 makes the gold check read the saved gold.
	/// </summary>
	public static void checkConditions(int currentGold = 0)
	{
		UnityEngine.Debug.Log("<color=lime> SELECTED CAT </color><color=yellow>" + PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat, 0) + "</color>");
		UnityEngine.Debug.Log("<color=lime> SELECTED LEVEL </color><color=yellow>" + Levels.Instance.getActiveLevel().type + " " + Levels.Instance.getActiveLevel().number + " " + Levels.Instance.getActiveLevel().partNumber + "</color>");
		if (PrefsKeys.getTimeToUpgradeShown(0))
		{
			UnityEngine.Debug.Log("<color=lime> TimeToUpgradeShown! </color>");
			TimeToUpgradeController.shouldPopupAppear = false;
		}
		else if (GameState.Instance.timeChallenge || GameState.Instance.timeChallengeStarting)
		{
			TimeToUpgradeController.shouldPopupAppear = false;
		}
		else
		{
			UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [1] </color>");
			if (Levels.Instance.getActiveLevel().type == TimeToUpgradeController.FORCED_LEVEL_FIRST.type && Levels.Instance.getActiveLevel().number == TimeToUpgradeController.FORCED_LEVEL_FIRST.number && Levels.Instance.getActiveLevel().partNumber == TimeToUpgradeController.FORCED_LEVEL_FIRST.partNumber)
			{
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [1A] </color>");
				if (TimeToUpgradeController.catBought_FIRST)
				{
					TimeToUpgradeController.shouldPopupAppear = false;
					return;
				}
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [2A] </color>");
				// When the forced character is already selected and unlocked, it is marked as
				// bought for the rest of the session.
				if (TimeToUpgradeController.playerUsingCharacterToForce(TimeToUpgradeController.CHARACTER_FORCED_INDEX_FIRST))
				{
					TimeToUpgradeController.catBought_FIRST = true;
					TimeToUpgradeController.shouldPopupAppear = false;
					return;
				}
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [3A] </color>");
				// Passes 0 in both branches, so in the second branch character 1 being unlocked
				// also counts as better.
				if (TimeToUpgradeController.playerUnlockedBetterCharacter(0))
				{
					TimeToUpgradeController.catBought_FIRST = true;
					TimeToUpgradeController.shouldPopupAppear = false;
					return;
				}
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [4A] </color>");
				TimeToUpgradeController.forceFirstCharacter = true;
				TimeToUpgradeController.forceSecondCharacter = false;
			}
			else if (Levels.Instance.getActiveLevel().number >= TimeToUpgradeController.FORCED_LEVEL_SECOND.number)
			{
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [1B] </color>");
				if (TimeToUpgradeController.catBought_SECOND)
				{
					TimeToUpgradeController.shouldPopupAppear = false;
					return;
				}
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [2B] </color>");
				if (TimeToUpgradeController.playerUsingCharacterToForce(TimeToUpgradeController.CHARACTER_FORCED_INDEX_SECOND))
				{
					TimeToUpgradeController.catBought_SECOND = true;
					TimeToUpgradeController.shouldPopupAppear = false;
					return;
				}
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [3B] </color>");
				if (TimeToUpgradeController.playerUnlockedBetterCharacter(0))
				{
					TimeToUpgradeController.catBought_SECOND = true;
					TimeToUpgradeController.shouldPopupAppear = false;
					return;
				}
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [4B] </color>");
				if (!TimeToUpgradeController.checkGoldCondition(currentGold, TimeToUpgradeController.CHARACTER_FORCED_INDEX_SECOND))
				{
					TimeToUpgradeController.shouldPopupAppear = false;
					return;
				}
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [5B] </color>");
				TimeToUpgradeController.forceFirstCharacter = false;
				TimeToUpgradeController.forceSecondCharacter = true;
			}
			else
			{
				UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [1C] </color>");
				TimeToUpgradeController.shouldPopupAppear = false;
				return;
			}
			// Reached only when branch A or branch B runs to its end.
			UnityEngine.Debug.Log("<color=lime> CHECK CONDITIONS  [1D] </color>");
			TimeToUpgradeController.shouldPopupAppear = true;
		}
	}

	/// <summary>
	/// The character list is indexed only after the selected index equals the forced one.
	/// </summary>
	private static bool playerUsingCharacterToForce(int forcedCharacterIndex)
	{
		int character = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat, 0);
		return character == forcedCharacterIndex && MainCharacters.Instance.characters[character].prefsParams.unlocked;
	}

	/// <summary>
	/// Returns true if any character above the given index is unlocked. With -1, any unlocked
	/// character counts.
	/// </summary>
	private static bool playerUnlockedBetterCharacter(int forcedCharacterIndex)
	{
		for (int i = 0; i < MainCharacters.Instance.characters.Count; i++)
		{
			if (i > forcedCharacterIndex && MainCharacters.Instance.characters[i].prefsParams.unlocked)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A positive currentGold is compared directly with the character's price; otherwise the saved
	/// gold is used. For example, a price of 500 and currentGold of 300 gives false.
	/// </summary>
	private static bool checkGoldCondition(int currentGold, int catIndex)
	{
		UnityEngine.Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [1] </color>");
		if (currentGold > 0)
		{
			UnityEngine.Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [2] </color>");
			if (currentGold < MainCharacters.Instance.characters[catIndex].gold)
			{
				UnityEngine.Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [3] </color>");
				return false;
			}
			UnityEngine.Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [4] </color>");
			return true;
		}
		else
		{
			if (PrefsKeysMain.getGold(0) < MainCharacters.Instance.characters[catIndex].gold)
			{
				UnityEngine.Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [5] </color>");
				return false;
			}
			UnityEngine.Debug.Log("<color=yellow> CHECK GOLD CONDITIONS  [6] </color>");
			return true;
		}
	}

	/// <summary>
	/// Writes the forced index and the forcing flag. The values -1 and false mean no forced
	/// purchase.
	/// </summary>
	public static void savePrefs()
	{
		if (TimeToUpgradeController.shouldPopupAppear)
		{
			if (TimeToUpgradeController.forceFirstCharacter)
			{
				UnityEngine.Debug.Log("<color=red> FORCE FISRT CHARACTER UPDATE </color>");
				PrefsKeys.setCharacterForceToBuyIndex(TimeToUpgradeController.CHARACTER_FORCED_INDEX_FIRST);
				PrefsKeys.setForceingCharacterUpgrade(true);
			}
			else if (TimeToUpgradeController.forceSecondCharacter)
			{
				UnityEngine.Debug.Log("<color=red> FORCE SECOND CHARACTER UPDATE </color>");
				PrefsKeys.setCharacterForceToBuyIndex(TimeToUpgradeController.CHARACTER_FORCED_INDEX_SECOND);
				PrefsKeys.setForceingCharacterUpgrade(true);
			}
			else
			{
				PrefsKeys.setForceingCharacterUpgrade(false);
				PrefsKeys.setCharacterForceToBuyIndex(-1);
			}
		}
		else
		{
			PrefsKeys.setForceingCharacterUpgrade(false);
			PrefsKeys.setCharacterForceToBuyIndex(-1);
		}
	}

	/// <summary>
	/// Clears the saved forcing once the player uses the forced character or has unlocked a better
	/// one.
	/// </summary>
	public static void checkDogCondition()
	{
		int forcedCharacterIndex = PrefsKeys.getCharacterForceToBuyIndex(-1);
		if (TimeToUpgradeController.playerUsingCharacterToForce(forcedCharacterIndex) || TimeToUpgradeController.playerUnlockedBetterCharacter(forcedCharacterIndex))
		{
			PrefsKeys.setForceingCharacterUpgrade(false);
			PrefsKeys.setCharacterForceToBuyIndex(-1);
		}
	}
}
