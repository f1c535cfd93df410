using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game from the start's scene table in a fresh data folder.</summary>
public static class Game
{
	/// <summary>A new data folder and a reset engine with the start's table; nothing loaded yet.</summary>
	public static string Fresh()
	{
		Engine.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Scenes.Register();
		return dir;
	}

	/// <summary>The log lines the action printed.</summary>
	public static string Log(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return log.ToString();
	}

	/// <summary>Loads the first scene and runs frames for that many seconds.</summary>
	public static void Start(float seconds)
	{
		Engine.LoadScene(SceneManager.preSplashScreen);
		Engine.Run(seconds);
	}

	/// <summary>Quits, then boots again in the same data folder.</summary>
	public static void Restart(float seconds)
	{
		Engine.Quit();
		Engine.Reset();
		Scenes.Register();
		Start(seconds);
	}

	/// <summary>Boots to the main menu, then starts the first level and plays until the game has started (on this first launch, after the tutorial).</summary>
	public static void PlayHouse()
	{
		Fresh();
		Start(10);
		Levels.Instance.loadLevel(new LevelParams(PrefsKeys.LevelType.House, 0, 0), true, false);
		Engine.Run(10);
		Tutorial();
	}

	/// <summary>The first launch's tutorial in the first level: each of its four tips confirmed, after which the game starts.</summary>
	public static void Tutorial()
	{
		for (int i = 0; i < 4; i++)
		{
			Send("TipPopup", "tipYesPressed");
			Engine.Run(1);
		}
	}

	/// <summary>What a button does: the method sent to the object of that name.</summary>
	public static void Send(string name, string method, object arg = null)
	{
		GameObject.Find(name).SendMessage(method, arg);
	}

	/// <summary>The physics engine's part: the object's trigger entered by the player.</summary>
	public static void Trigger(string name)
	{
		GameObject.Find(name).SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
	}
}

public class BootTests
{
	static readonly LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 0, 0);
	static readonly LevelParams garden = new LevelParams(PrefsKeys.LevelType.Garden, 0, 0);
	static readonly LevelParams map = new LevelParams(PrefsKeys.LevelType.Map, 0, 0);

	[Fact]
	public void FirstSceneLeadsToTheSplashScreen()
	{
		Game.Fresh();
		Engine.LoadScene(SceneManager.preSplashScreen);
		Engine.Frame();
		Assert.Equal(SceneManager.splashScreen, Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<SplashScreen>());
	}

	[Fact]
	public void BootReachesTheMainMenuWithPrefsInitialised()
	{
		Game.Fresh();
		Game.Start(10);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.Equal(0, Engine.ExceptionCount);
		Assert.Equal(1, PrefsKeysMain.getLaunchCnt());
		Assert.True(PrefsKeys.loadLevelData(map).initialized);
		Assert.Equal(3, MainCharacters.Instance.characters.Count);
	}

	[Fact]
	public void CachedBackendValueReplacesTheDefaultAtBoot()
	{
		Game.Fresh();
		PrefsKeysBackend.setBackendKeyFloat("global_GLOBAL_POINTS_MULTIPLIER", 2.5f, true);
		try
		{
			Game.Start(10);
			Assert.Equal(2.5f, ConfigData.GLOBAL_POINTS_MULTIPLIER);
			Assert.Equal(5, ConfigData.MAX_GEMS_FOR_STARS);
		}
		finally
		{
			ConfigData.GLOBAL_POINTS_MULTIPLIER = 1f;
		}
	}

	[Fact]
	public void CharacterWrittenAsCharacterReadsBackAsCat()
	{
		Game.Fresh();
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, 2);
		Assert.Equal(2, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat, 0));
	}

	[Fact]
	public void SavedRecordUnlocksTheRewardedLevel()
	{
		Game.Fresh();
		Engine.LoadScene(SceneManager.secondSplashScreen);
		PrefsKeys.setLevelKeyInt(house, PrefsKeys.LevelKey.Record, 1200);
		Levels.Instance.RecheckUnlockRequirements();
		Assert.True(PrefsKeys.getLevelKeyBool(garden, PrefsKeys.LevelKey.Unlocked));
		Assert.False(PrefsKeys.getLevelKeyBool(map, PrefsKeys.LevelKey.Unlocked));
	}
}
