// The scene table's meta-game: the mission list and GUI, the daily bonus's checker, marks, spawner and collectible.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterMeta()
	{
		Engine.AddPrefab("MissionGUI", MissionGUI);
		Engine.AddPrefab("DailyBonusCollectible", () =>
		{
			GameObject collectible = Pickup("DailyBonusCollectible");
			collectible.AddComponent<DailyBonusCollectible>();
			return collectible;
		});
	}

	/// <summary>
	/// Kept for the whole run: the mission list, filled from Resources/Missions.csv by the editor's MissionCSVReader as the
	/// game's inspector holds it, and the daily bonus's condition checker.
	/// </summary>
	static void Meta()
	{
		GameObject missions = new GameObject("MissionSingleton");
		missions.AddComponent<MissionSingleton>();
		MissionCSVReader reader = missions.AddComponent<MissionCSVReader>();
		reader.sourceFile = (TextAsset)Resources.Load("Missions", typeof(TextAsset));
		typeof(MissionCSVReader).GetMethod("readMissions", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(reader, null);
		new GameObject("DailyBonusConditionChecker").AddComponent<DailyBonusConditionChecker>();
	}

	/// <summary>The main menu's missions GUI (spawned once, kept) and daily-bonus marks: one on the menu, one for each level.</summary>
	static void MetaMenu()
	{
		new GameObject("MissionGUISpawner").AddComponent<MissionGUISpawner>();
		GameObject mark = new GameObject("DailyBonusMark");
		mark.AddComponent<DailyBonusMark>().dailyBonusMarks = new[] { Child(mark, "Mark") };
		DailyBonusLevelMark levelMark = new GameObject("DailyBonusLevelMark").AddComponent<DailyBonusLevelMark>();
		List<DailyBonusLevelMark.DailyBonusLevelData> levels = new List<DailyBonusLevelMark.DailyBonusLevelData>();
		foreach (LevelData level in Levels.Instance.levels)
		{
			levels.Add(new DailyBonusLevelMark.DailyBonusLevelData { markIcon = Child(levelMark.gameObject, "Mark" + level.sceneName), level = level.levelParams });
		}
		levelMark.levels = levels.ToArray();
	}

	/// <summary>A level's daily-bonus spawner: it places the collectible when the day's reward is in this level.</summary>
	static void MetaLevel()
	{
		new GameObject("DailyBonusSpawner").AddComponent<DailyBonusSpawner>().dailyReward = Resources.Load("DailyBonusCollectible");
	}

	/// <summary>The missions panel with three rows, its HUD button, badge and counter, the reward that flies to the gems, and the first mission's tutorial.</summary>
	static GameObject MissionGUI()
	{
		MissionGUIController gui = new GameObject("MissionGUI").AddComponent<MissionGUIController>();
		gui.panel = Child(gui.gameObject, "Panel");
		gui.missions = new MissionGUIController.MissionRow[3];
		for (int i = 0; i < gui.missions.Length; i++)
		{
			GameObject root = Child(gui.panel, "Mission" + (i + 1));
			gui.missions[i] = new MissionGUIController.MissionRow
			{
				root = root,
				descriptionLabel = Child(root, "Description").AddComponent<UILabel>(),
				levelLabel = Child(root, "Level").AddComponent<UILabel>(),
				progressLabel = Child(root, "Progress").AddComponent<UILabel>(),
				progressBar = Child(root, "ProgressBar").AddComponent<UISlider>(),
				rewardLabel = Child(root, "Reward").AddComponent<UILabel>(),
				completedMark = Child(root, "Completed"),
				claimButtonSprite = Child(root, "Claim").AddComponent<UISprite>(),
			};
		}
		gui.closeCollider = Child(gui.panel, "Close").AddComponent<Collider>();
		gui.rewardTween = Child(gui.panel, "RewardFlight").AddComponent<TweenPosition>();
		gui.hud = Child(gui.gameObject, "MissionHUD").AddComponent<MissionHUDController>();
		Widgets(gui, gui.panel.transform);
		Widgets(gui.hud, gui.hud.transform);
		MissionTutorial tutorial = Child(gui.gameObject, "MissionTutorial").AddComponent<MissionTutorial>();
		tutorial.tutorialGUI = new MissionTutorial.MissionTutorialGUI();
		Widgets(tutorial.tutorialGUI, tutorial.transform);
		return gui.gameObject;
	}
}
