/*
 * Exercises missions, the daily bonus, achievements and local notifications, partly by full play
 * from the boot and partly by calling the mission, bonus and notification rules directly. Seeded
 * writes backend global properties into braincloud.json before the boot reads them, which is how a
 * test turns missions or the daily bonus on. Those settings land in static config fields that
 * outlive a test, so Dispose puts them back after each one. Log-based checks run an action under
 * Game.Log and search the captured text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>Missions, the daily bonus, achievements and local notifications, from the start; the backend's switches seeded in braincloud.json.</summary>
public class MetaTests : IDisposable
{
	static readonly LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 0, 0);

	/// <summary>
	/// xUnit calls this after every test in the class, restoring the mission and bonus statics and
	/// the daily reward that seeded tests may have changed.
	/// </summary>
	public void Dispose()
	{
		MissionConfigData.MISSIONS_ENABLED = true;
		MissionConfigData.minGameplayTimeRequiredToActivateMissions = 180;
		DailyBonusConfig.DAILY_BONUS_ENABLED = false;
		DailyBonusController.resetDailyReward();
	}

	static void Seeded(params string[] properties)
	{
		// Arguments come as name, value pairs; an odd count throws when the last value is read.
		// Each pair becomes an entry keyed by its name under globalProperties, in the directory
		// Game.Fresh returns.
		string dir = Game.Fresh();
		JsonObject globals = new JsonObject();
		for (int i = 0; i < properties.Length; i += 2)
		{
			globals[properties[i]] = new JsonObject { ["name"] = properties[i], ["value"] = properties[i + 1] };
		}
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "braincloud.json"), new JsonObject { ["globalProperties"] = globals }.ToJsonString());
	}


	static void PlayHouse(float seconds)
	{
		// Ten seconds take the load through to the level; the tutorial helper is then called
		// before the given seconds of play run.
		Levels.Instance.loadLevel(house, true, false);
		Engine.Run(10);
		Game.Tutorial();
		Engine.Run(seconds);
	}

	// Missions.

	[Fact]
	public void GoldPickedUpCompletesTheMissionAndTheClaimPaysItsGemsAndActivatesTheNext()
	{
		// A five-second activation time lets the 30 seconds of play activate gold1.
		Seeded("Missions_MISSIONS_ENABLED", "1", "Missions_minGameplayTimeRequiredToActivateMissions", "5");
		Game.Start(40);
		PlayHouse(30);
		Assert.Equal(Mission.State.Active, PrefsKeysMissions.getState("gold1"));
		Game.Trigger("Gold10");
		// The first coin counts one step of progress and the second completes the mission.
		Assert.Equal(1, PrefsKeysMissions.getProgress("gold1"));
		Game.Trigger("Gold100");
		Assert.Equal(Mission.State.Completed, PrefsKeysMissions.getState("gold1"));
		int gems = PrefsKeysMain.getGems();
		// The mission panel is opened before the first claim button is pressed; the claim pays 2
		// gems, marks gold1 claimed and activates combo1.
		Game.Send("MissionGUI(Clone)", "missionButtonPressed");
		Game.Send("MissionGUI(Clone)", "claimPressed1");
		Engine.Run(3);
		Assert.Equal(gems + 2, PrefsKeysMain.getGems());
		Assert.Equal(Mission.State.Claimed, PrefsKeysMissions.getState("gold1"));
		Assert.Equal(Mission.State.Active, PrefsKeysMissions.getState("combo1"));
		Assert.Equal(0, Engine.ExceptionCount);
		// With no mission left to follow, a claim empties its slot and play goes on.
		MissionSingleton.Instance.missionsStack.Clear();
		Game.Trigger("Gem");
		// Claim buttons are numbered from 1, so the found list index is raised by one.
		int slot = MissionController.Instance.activeMissions.FindIndex(mission => mission.ID == "gem");
		Game.Send("MissionGUI(Clone)", "claimPressed" + (slot + 1));
		Engine.Run(3);
		// The claimed slot now holds null, and a later trigger still runs without an exception.
		Assert.Null(MissionController.Instance.activeMissions[slot]);
		Game.Trigger("CustomTrigger");
		Assert.Equal(0, Engine.ExceptionCount);
	}

	// The daily bonus.

	[Fact]
	public void TheDailyBonusCollectibleOpensTheRewardAndCollectAddsTheDaysGold()
	{
		// Ten seconds of House play followed by the main menu make the bonus ready; it is then
		// collected in the level getRewardInLevel names.
		Seeded("DAILY_BONUS_ENABLED", "1");
		Game.Start(40);
		PlayHouse(10);
		Application.LoadLevel(SceneManager.mainMenu);
		Engine.Run(3);
		Assert.True(DailyBonusController.DailyBonusReady);
		Levels.Instance.loadLevel(DailyBonusController.getRewardInLevel(), true, false);
		Engine.Run(10);
		int gold = PrefsKeysMain.getGold();
		Game.Trigger("DailyBonusCollectible(Clone)");
		Game.Send("dailyBonus", "Collect");
		Engine.Run(3);
		// 250 is the first day's gold, the value DailyBonusGivesGrowingGoldForFourDaysThenGems
		// checks for day 1.
		Assert.Equal(gold + 250, PrefsKeysMain.getGold());
		Assert.True(PrefsKeysDailyBonus.getDailyBonusCollected());
		Assert.Equal(0, Engine.ExceptionCount);
		// Two days later, the next launch offers the bonus again.
		PrefsKeysDailyBonus.setDailyBonusLastDate(new DateTime(PrefsKeysDailyBonus.getDailyBonusLastDate(0)).AddDays(-2).Ticks);
		Game.Restart(40);
		Levels.Instance.loadLevel(house, true, false);
		Engine.Run(10);
		Application.LoadLevel(SceneManager.mainMenu);
		Engine.Run(3);
		Assert.True(DailyBonusController.DailyBonusReady);
		Assert.False(PrefsKeysDailyBonus.getDailyBonusCollected());
	}

	// Achievements.

	[Fact]
	public void BuyingACharacterUnlocksTheOwnedDogsAchievementOnce()
	{
		Game.Fresh();
		Game.Start(10);
		Game.Send("MainMenuController", "goToCatCustomization");
		Engine.Run(1);
		// 1000 gold is enough for the next character, so the buy goes through.
		PrefsKeysMain.setGold(1000);
		Game.Send("CharacterCustomization", "radioButtonChooseCharacter");
		Game.Send("CharacterCustomization", "changeItemNext");
		// Assert.Single requires exactly one matching log line, so a second unlock call during the
		// purchase would fail the test.
		string log = Game.Log(() => Game.Send("CharacterCustomization", "buyCurrentItem"));
		Assert.Single(log.Split('\n'), line => line.Contains("[achievements] UnlockAchievement achievement_DogsOwned1"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	// Local notifications.

	[Fact]
	public void PauseSchedulesTheFirstNotificationAndResumeCancelsIt()
	{
		Game.Fresh();
		Game.Start(10);
		// With no notification shown yet, a pause schedules one 3600 s out and stores both the
		// delay and the pause time; resuming cancels the one scheduled.
		string paused = Game.Log(() => Engine.SendToAll("OnApplicationPause", true));
		Assert.Contains("Dog Simulator 2015: Hey! Come back now! (in 3600 s)", paused);
		Assert.Equal(3600, PlayerPrefs.GetInt(PrefsKeysNotification.last_notification_delay_key));
		Assert.True(PlayerPrefs.HasKey(PrefsKeysNotification.last_pause_timestamp_key));
		string resumed = Game.Log(() => Engine.SendToAll("OnApplicationPause", false));
		Assert.Contains("[notifications] cancelled all (1)", resumed);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	// The rules the jobs rest on.

	static Mission NewMission(string id, string exclusiveID, int tier)
	{
		// Number 1 and empty item and level requirements; tests set type, state and values
		// afterwards.
		return new Mission { ID = id, nr = 1, exclusiveID = exclusiveID, tier = tier, requiredItems = new List<string>(), requiredLevels = new List<LevelParams>() };
	}

	[Fact]
	public void NextMissionIsTheLowestTierWhoseIdsNoActiveMissionShares()
	{
		Game.Fresh();
		Mission active = NewMission("gold", "pickup", 0);
		active.state = Mission.State.Active;
		Mission sameExclusive = NewMission("coins", "pickup", 0);
		Mission excludesActive = NewMission("gems", "gold", 1);
		Mission later = NewMission("combo", "combo", 2);
		Mission first = NewMission("hat", "buy", 1);
		// Only active has state Active. Worked: the first call returns the tier-1 first, passing
		// over the tier-0 sameExclusive, the tier-1 excludesActive and the tier-2 later; with
		// first and later added to the list, the second call returns sameExclusive.
		// getTier0Missions leaves out active, the other tier-0 mission.
		MissionSingleton.Instance.missionsStack = new List<Mission> { active, sameExclusive, excludesActive, later, first };
		Mission next;
		Assert.True(MissionSingleton.Instance.getNextMission(new List<Mission> { active }, out next));
		Assert.Same(first, next);
		Assert.True(MissionSingleton.Instance.getNextMission(new List<Mission> { active, first, later }, out next));
		Assert.Same(sameExclusive, next);
		Assert.Equal(new[] { sameExclusive }, MissionSingleton.Instance.getTier0Missions());
	}

	[Fact]
	public void MissionProgressCountsFromTheValueAtActivation()
	{
		Game.Fresh();
		Engine.LoadScene(SceneManager.secondSplashScreen);
		MissionController.Instance.missionsEnabled = true;
		Mission combos = NewMission("combo", "combo", 1);
		combos.type = Mission.Type.Combos;
		combos.state = Mission.State.Active;
		combos.requiredValue = 20;
		// Worked: 40 combos at activation; at 55 the progress is 15, short of 20, so the mission
		// stays active; at 60 it reaches 20 and is completed.
		PrefsKeysCombo.setTotalCombosCompleted(40);
		MissionController.Instance.setActivatedMissionParams(combos);
		PrefsKeysCombo.setTotalCombosCompleted(55);
		MissionController.Instance.checkMissionProgress(combos);
		Assert.Equal(15, PrefsKeysMissions.getProgress("combo1"));
		Assert.Equal(Mission.State.Active, combos.state);
		PrefsKeysCombo.setTotalCombosCompleted(60);
		MissionController.Instance.checkMissionProgress(combos);
		Assert.Equal(Mission.State.Completed, PrefsKeysMissions.getState("combo1"));
	}

	[Fact]
	public void OneRunScoreMissionCountsTheLiveScoreInItsLevel()
	{
		Game.Fresh();
		Game.Start(10);
		PlayHouse(10);
		MissionController.Instance.missionsEnabled = true;
		Mission record = NewMission("record", "score", 1);
		record.type = Mission.Type.ScoreOneRun;
		record.condition = Mission.Condition.Level;
		record.requiredLevels.Add(LevelParams.getLevelParamsFromString("House_0_0"));
		record.requiredValue = 100;
		record.state = Mission.State.Active;
		// In the House, a live score of 150 against 100 required sets the progress to 150 and
		// completes the mission at once.
		PointController.Instance.Points = 150;
		MissionController.Instance.checkMissionProgress(record);
		Assert.Equal(150, record.progress);
		Assert.Equal(Mission.State.Completed, record.state);
	}

	[Fact]
	public void DailyBonusGivesGrowingGoldForFourDaysThenGems()
	{
		// Days 1 to 4 pay gold, from 250 up to 1000; day 5 pays 3 gems; day 6 pays nothing.
		Assert.Equal(250, DailyBonusController.getRewardForDailyBonus(1).value);
		Assert.Equal(1000, DailyBonusController.getRewardForDailyBonus(4).value);
		Assert.True(DailyBonusController.getRewardForDailyBonus(4).gold);
		Assert.False(DailyBonusController.getRewardForDailyBonus(5).gold);
		Assert.Equal(3, DailyBonusController.getRewardForDailyBonus(5).value);
		Assert.Equal(0, DailyBonusController.getRewardForDailyBonus(6).value);
	}

	[Fact]
	public void EachNotificationShownMovesThePauseOneStepUpTheLadder()
	{
		Game.Fresh();
		Game.Start(10);
		// With two notifications already shown, the next pause schedules the following step,
		// 258800 s out, and stores that delay.
		PlayerPrefs.SetInt(PrefsKeysNotification.notification_show_count_v100_key, 2);
		string paused = Game.Log(() => Engine.SendToAll("OnApplicationPause", true));
		Assert.Contains("(in 258800 s)", paused);
		Assert.Equal(258800, PlayerPrefs.GetInt(PrefsKeysNotification.last_notification_delay_key));
	}
}
