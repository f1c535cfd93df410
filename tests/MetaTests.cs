using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>Missions, the daily bonus, achievements and local notifications, from the start; the backend's switches seeded in braincloud.json.</summary>
public class MetaTests : IDisposable
{
	static readonly LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 1, 1);

	public void Dispose()
	{
		MissionConfigData.MISSIONS_ENABLED = true;
		MissionConfigData.minGameplayTimeRequiredToActivateMissions = 180;
		DailyBonusConfig.DAILY_BONUS_ENABLED = false;
		DailyBonusController.resetDailyReward();
	}

	static void Seeded(params string[] properties)
	{
		string dir = Game.Fresh();
		JsonObject globals = new JsonObject();
		for (int i = 0; i < properties.Length; i += 2)
		{
			globals[properties[i]] = new JsonObject { ["name"] = properties[i], ["value"] = properties[i + 1] };
		}
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "braincloud.json"), new JsonObject { ["globalProperties"] = globals }.ToJsonString());
	}

	static void Send(string name, string method, object arg = null)
	{
		GameObject.Find(name).SendMessage(method, arg);
	}

	static void Trigger(string name)
	{
		GameObject.Find(name).SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
	}

	static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	static void PlayHouse(float seconds)
	{
		Levels.Instance.loadLevel(house, true, false);
		Engine.Run(seconds);
	}

	// Job 1: missions.

	[Fact]
	public void GoldPickedUpCompletesTheMissionAndTheClaimPaysItsGemsAndActivatesTheNext()
	{
		Seeded("Missions_MISSIONS_ENABLED", "1", "Missions_minGameplayTimeRequiredToActivateMissions", "5");
		Game.Start(40);
		PlayHouse(30);
		Assert.Equal(Mission.State.Active, PrefsKeysMissions.getState("gold1"));
		Trigger("Gold10");
		Assert.Equal(1, PrefsKeysMissions.getProgress("gold1"));
		Trigger("Gold100");
		Assert.Equal(Mission.State.Completed, PrefsKeysMissions.getState("gold1"));
		int gems = PrefsKeysMain.getGems();
		Send("MissionGUI(Clone)", "missionButtonPressed");
		Send("MissionGUI(Clone)", "claimPressed1");
		Engine.Run(3);
		Assert.Equal(gems + 2, PrefsKeysMain.getGems());
		Assert.Equal(Mission.State.Claimed, PrefsKeysMissions.getState("gold1"));
		Assert.Equal(Mission.State.Active, PrefsKeysMissions.getState("combo1"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	// Job 2: the daily bonus.

	[Fact]
	public void TheDailyBonusCollectibleOpensTheRewardAndCollectAddsTheDaysGold()
	{
		Seeded("DAILY_BONUS_ENABLED", "1");
		Game.Start(40);
		PlayHouse(10);
		Application.LoadLevel(SceneManager.mainMenu);
		Engine.Run(3);
		Assert.True(DailyBonusController.DailyBonusReady);
		Levels.Instance.loadLevel(DailyBonusController.getRewardInLevel(), true, false);
		Engine.Run(10);
		int gold = PrefsKeysMain.getGold();
		Trigger("DailyBonusCollectible(Clone)");
		Send("dailyBonus", "Collect");
		Engine.Run(3);
		Assert.Equal(gold + 250, PrefsKeysMain.getGold());
		Assert.True(PrefsKeysDailyBonus.getDailyBonusCollected());
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
