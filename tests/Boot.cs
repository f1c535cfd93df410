using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game from the start's scene table in a fresh data folder.</summary>
public static class Game
{
	public static string Boot(string scene)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(scene);
		return dir;
	}
}

public class BootTests
{
	[Fact]
	public void FirstSceneLeadsToTheSplashScreen()
	{
		Game.Boot(SceneManager.preSplashScreen);
		Engine.Frame();
		Assert.Equal(SceneManager.splashScreen, Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<SplashScreen>());
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
