/*
 * Drives the time challenge through the game's own objects and reads its outcome back from prefs
 * and the screen. Boot clears TimeToUpgradeController's static flags and boots to the main menu,
 * and PlayHouse carries on through the first level's tutorial. StartChallenge accepts the
 * activator's popup and waits out the countdown. Run compresses a whole run into setting the
 * points between startTimeChallenge and TimeOver. Most tests also require Engine.ExceptionCount to
 * stay at 0.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The time challenge: from the level's activator through the 3-2-1 countdown and the two-minute run to its results.</summary>
public class ChallengeTests
{
	static readonly LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 0, 0);
	static readonly LevelParams garden = new LevelParams(PrefsKeys.LevelType.Garden, 0, 0);
	static readonly LevelParams map = new LevelParams(PrefsKeys.LevelType.Map, 0, 0);

	/// <summary>Boots to the main menu. The upgrade nudge's state lasts for a session (static), so it starts cleared as in a new one.</summary>
	static void Boot()
	{
		// Type.GetType with the assembly name finds the class in the Game assembly; each static
		// bool, public or not, is set to false, and const fields are skipped because SetValue
		// cannot write a literal.
		foreach (FieldInfo field in Type.GetType("TimeToUpgradeController, Game").GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (field.FieldType == typeof(bool) && !field.IsLiteral)
			{
				field.SetValue(null, false);
			}
		}
		// Fresh comes after the reset, so the boot runs on a new, empty data folder and reads no
		// progress saved by an earlier test.
		Game.Fresh();
		Game.Start(10);
	}

	/// <summary>Starts the first level and plays until the game has started.</summary>
	static void PlayHouse()
	{
		Boot();
		Levels.Instance.loadLevel(house, true, false);
		Engine.Run(10);
		Game.Tutorial();
	}

	/// <summary>
	/// Looked up on each access, so after a scene reload, as in the restart test, it returns the
	/// controller of the new scene.
	/// </summary>
	static GameflowController Flow
	{
		get { return UnityEngine.Object.FindObjectOfType<GameflowController>(); }
	}

	static LabelController Labels
	{
		get { return UnityEngine.Object.FindObjectOfType<GameGUIController>().elements.labelController; }
	}

	/// <summary>The activator's popup accepted, the countdown run: the challenge is on.</summary>
	static void StartChallenge()
	{
		Game.Trigger("TimeChallengeActivator");
		GameObject.Find("popupController").SendMessage("infoPopupYesPressed");
		// The countdown steps about once a second (the first test sees 3, 2, 1 and GO! after runs
		// of 1.1 seconds), so 3.5 seconds ends past GO! with the challenge running.
		Engine.Run(3.5f);
	}

	/// <summary>A run of the challenge that scores the points, then its end.</summary>
	static void Run(int points)
	{
		Flow.startTimeChallenge();
		PointController.Instance.Points = points;
		Flow.TimeOver();
	}

	[Fact]
	public void ChallengeRunsFromTheActivatorToItsResults()
	{
		PlayHouse();
		// The Garden is locked again and its level data reloaded, so the unlock asserted at the
		// end can only come from this run.
		PrefsKeys.setLevelKeyBool(garden, PrefsKeys.LevelKey.Unlocked, false);
		Levels.Instance.loadDataFromPrefs(garden);
		Game.Trigger("TimeChallengeActivator");
		Assert.True(GameState.Instance.pausedGame);
		GameObject.Find("popupController").SendMessage("infoPopupYesPressed");
		Assert.Equal("3", Labels.elements.bigLabel.text);
		// During the countdown the time scale is near zero, freezing the level; it is back to 1
		// once GO! shows.
		Assert.True(Time.timeScale < 0.001f);
		Engine.Run(1.1f);
		Assert.Equal("2", Labels.elements.bigLabel.text);
		Engine.Run(1.1f);
		Assert.Equal("1", Labels.elements.bigLabel.text);
		Engine.Run(1.1f);
		Assert.Equal("GO!", Labels.elements.bigLabel.text);
		Assert.Equal("02:00", Labels.elements.TimerLabel.text);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.TotalTimeChallengeStarted));

		Game.Trigger("Key");
		Engine.Frame();
		Game.Trigger("Interaction");
		GameObject.Find("GuiBindings").SendMessage("interactionPressed");
		// After the 02:00 start, 111 seconds leave 120 - 111 = 9, shown in red; the 10 seconds
		// that follow run the clock past zero and end the challenge.
		Engine.Run(111);
		Assert.Equal("00:09", Labels.elements.TimerLabel.text);
		Assert.Equal(Color.red, Labels.elements.TimerLabel.color);
		Engine.Run(10);

		Assert.True(GameState.Instance.timeChallengeFinished);
		// 100 points reach the second of the thresholds 50, 100 and 150, so the level gets 2
		// stars, and 100 is saved as the new record.
		Assert.Equal(2, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Stars));
		Assert.Equal(100, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Record));
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.TotalTimeChallengeFinished));
		Assert.Equal(5 + 1 + 2, PrefsKeysMain.getGems(0));
		Assert.True(PrefsKeys.getLevelKeyBool(garden, PrefsKeys.LevelKey.Unlocked));
		RecordPopup record = UnityEngine.Object.FindObjectOfType<RecordPopup>();
		Assert.Equal("100", record.pointsLabel.text);
		Assert.True(record.newRecord.activeSelf);
		// stars is zero-based: index 1 is the second star, which is lit, and index 2 is the third,
		// which is dark.
		Assert.True(record.stars[1].enabled);
		Assert.False(record.stars[2].enabled);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void CountdownHoldsWhilePausedAndGoesOnWhenResumed()
	{
		PlayHouse();
		Game.Trigger("TimeChallengeActivator");
		GameObject.Find("popupController").SendMessage("infoPopupYesPressed");
		// Pausing right after the popup holds the countdown at 3 for 5 simulated seconds, with the
		// challenge still in its starting state.
		Flow.pauseCountdown();
		Engine.Run(5);
		Assert.Equal("3", Labels.elements.bigLabel.text);
		Assert.True(GameState.Instance.timeChallengeStarting);
		Flow.resumeCountdown();
		Engine.Run(3.1f);
		Assert.Equal("GO!", Labels.elements.bigLabel.text);
		Assert.True(GameState.Instance.timeChallenge);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void RestartOpensTheLevelAgainCountingDown()
	{
		PlayHouse();
		StartChallenge();
		// Restarting reloads the House1 scene; 15 seconds cover the load and a new countdown, and
		// the restart counts as the level's second start.
		Flow.restartTimeChallenge();
		Engine.Run(15);
		Assert.Equal("House1", Application.loadedLevelName);
		Assert.True(GameState.Instance.timeChallenge);
		Assert.Equal(2, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.TotalTimeChallengeStarted));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void LevelRequiredOffersItsChallengeAndOpensItCountingDown()
	{
		PlayHouse();
		Flow.getTimeChallengeForThisLevel(garden);
		Engine.Run(1);
		GameObject.Find("popupController").SendMessage("infoPopupYesPressed");
		Engine.Run(12);
		Assert.Equal("Garden1", Application.loadedLevelName);
		Assert.True(GameState.Instance.timeChallenge);
		// The start is counted on the Garden's prefs, not the House's.
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(garden, PrefsKeys.LevelKey.TotalTimeChallengeStarted));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void LaterChallengesStartFromATip()
	{
		PlayHouse();
		StartChallenge();
		Flow.TimeOver();
		GameObject.Find("GuiBindings").SendMessage("resumePressed");
		Engine.Run(4);
		Game.Trigger("TimeChallengeActivator");
		Assert.False(GameState.Instance.pausedGame);
		// This second start goes through the tip popup's yes instead of the info popup, and it
		// still counts as the level's second start.
		GameObject.Find("TipPopup").SendMessage("tipYesPressed");
		Engine.Run(3.5f);
		Assert.True(GameState.Instance.timeChallenge);
		Assert.Equal(2, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.TotalTimeChallengeStarted));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ResultsNudgeTowardsTheNextCharacterWhenItIsAffordable()
	{
		Boot();
		// Locking characters 1 and 2 makes character 1 the next one to buy, and 600 gold must be
		// enough for it, because the nudge appears only when the next character is affordable.
		MainCharacters.Instance.characters[1].prefsParams.unlocked = false;
		MainCharacters.Instance.characters[2].prefsParams.unlocked = false;
		PrefsKeysMain.setGold(600);
		// The next cat is pushed in the levels numbered 1 on; the table's levels are all 0, so the Garden gets that number.
		Levels.Instance.levels[1].levelParams = new LevelParams(PrefsKeys.LevelType.Garden, 1, 0);
		Levels.Instance.loadLevel(Levels.Instance.levels[1].levelParams, true, false);
		Engine.Run(10);
		StartChallenge();
		Flow.TimeOver();
		GameObject.Find("GuiBindings").SendMessage("resumePressed");
		Assert.Equal("Ginger", UnityEngine.Object.FindObjectOfType<TimeToUpgradeCharacter>().characterNameLabel.text);
		Assert.True(GameObject.Find("Picture2").activeSelf);
		Assert.True(GameState.Instance.pausedGame);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Theory]
	[InlineData(49, 0)]
	[InlineData(50, 1)]
	[InlineData(100, 2)]
	[InlineData(149, 2)]
	[InlineData(150, 3)]
	public void StarsComeFromTheLevelsThresholds(int points, int stars)
	{
		PlayHouse();
		StartChallenge();
		PointController.Instance.Points = points;
		// The score is read straight from saveAndGetTimeChallengeFinishedData, with no TimeOver:
		// the thresholds 50, 100 and 150 give 1, 2 and 3 stars, so 49 gives 0 and 149 still gives
		// 2.
		Assert.Equal(stars, PointController.Instance.saveAndGetTimeChallengeFinishedData().starsReceived);
	}

	[Fact]
	public void WeakerRunKeepsTheStarsAndRecordAndPaysNoStarsAgain()
	{
		PlayHouse();
		StartChallenge();
		Flow.TimeOver();
		Run(120);
		Assert.Equal(2, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Stars));
		Assert.Equal(120, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Record));
		Assert.Equal(8, PrefsKeysMain.getGems(0));
		// 60 is below both the record of 120 and the 2-star threshold, so nothing changes, gems
		// included.
		Run(60);
		Assert.Equal(2, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Stars));
		Assert.Equal(120, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Record));
		Assert.Equal(8, PrefsKeysMain.getGems(0));
		Run(150);
		Assert.Equal(3, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Stars));
		Assert.Equal(150, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.Record));
		Assert.Equal(11, PrefsKeysMain.getGems(0));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void RewardsComeOnlyAboveThePreviousRecordOrStars()
	{
		Game.Fresh();
		Engine.LoadScene(SceneManager.secondSplashScreen);
		// For the House, 100 from a blank start earns one reward and 99 earns none; from a record
		// of 100 with 2 stars, 150 earns none.
		Assert.Single(Levels.Instance.getRewardsFromScore(0, 0, 100, house));
		Assert.Empty(Levels.Instance.getRewardsFromScore(0, 0, 99, house));
		Assert.Empty(Levels.Instance.getRewardsFromScore(100, 2, 150, house));
		Assert.Single(Levels.Instance.getRewardsFromScore(0, 2, 150, map));
		Assert.Empty(Levels.Instance.getRewardsFromScore(0, 3, 150, map));
		Assert.Empty(Levels.Instance.getRewardsFromScore(0, 0, 149, map));
	}
}
