/*
 * Turns stored player progress into achievement unlocks. Each Check method reads totals from
 * preference stores, level lists or item collections, divides them by a target to get a
 * percentage, and passes it to SubmitAchievement. SubmitAchievement clamps the percentage to 100.
 * Once it reaches 100, it reports the unlock to analytics and unlocks it through the Android
 * achievement service. Entry points such as UpdateWithLevelStart, UpdateAfterMultiplayerRound and
 * UpdateWithEmailAuthenticated decide which checks run at each game event, and every submission is
 * gated on ConfigData.ACHIEVEMENTS_ENABLED.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchievementsController : MonoBehaviour {
	/// <summary>
	/// Cached by Instance; stays null until the first access finds or creates the component.
	/// </summary>
	private static AchievementsController instance;
	private bool updatingFromBackend;
	private bool shouldShowPopupIOS = true;

	//achievements_events
	public enum AchievementId
	{
		PlayTheGame,					//Play the game for the first time
		PlayNightMode,					//Play the game in night mode
		EatTheMeal,						//Eat the Meal
		RideTheVacuumCleaner,			//Ride the Vacuum Cleaner
		OpenTheFridge,					//Open the fridge
		StartTheLawnmower,				//Start the Lawmower
		DestroyTheWaterTower,			//Destroy the water tower
		StopTheGig,						//Stop the gig
		Pyromaniac,						//Pyromaniac
		ShepherdsDog,					//Shepherd's dog
		OneStarAnyLevel,				//Get 1 star on any level
		OneStarEachLevel,				//Get 1 star on each level
		Swag,							//SwAg glasses
		Pirate,							//Pirate hat
		Punk,							//Punk hat
		TotalPoints1,					//Get 300 000 Points
		TotalPoints2,					//Get 3 000 000 Points
		TotalPoints3,					//Get 30 000 000 Points
		TimePlayed1,					//10 minutes played
		TimePlayed2,					//1 hour played
		TimePlayed3,					//5 hours played
		TimePlayed4,					//30 hours played
		EarnThreeStars1,				//Earn 3 stars on any level
		EarnThreeStars2,				//Earn 3 stars on 5 levels
		EarnThreeStars3,				//Earn 3 stars on all levels
		TotalGold1,						//Collect/spend 5 000 gold
		TotalGold2,						//Collect/spend 40 000 gold
		TotalGold3,						//Collect/spend 300 000 gold
		DogsOwned1,						//Unlock 2 dogs
		DogsOwned2,						//Unlock 8 dogs
		DogsOwned3,						//Unlock 20 dogs
		OneStarShopAtNight,				//Get 1 star shop at night			
		MultiplayerWin,					//Play/win multi once				
		MultiplayerWinEachLevel,		//Multi win each level			
		MultiplayerWinCollie,			//Multiplayer win 1st/3rd(!) collie
		MultiplayerWinBulldog,			//Multiplayer win 1st/3rd(!) bulldog
		MultiplayerWinWolf,				//Multiplayer win 1st/2nd wolf
		MultiplayerWinsInRow1,			//Multi wins in a row - 3			
		MultiplayerWinsInRow2,			//Multi wins in a row - 10			
		MultiplayerRoundsPlayed1,		//Multi Play 20 games		
		MultiplayerRoundsPlayed2,		//Multi Play 100 games
		MultiplayerRoundsPlayed3,		//Multi Play 300 games
		/// <summary>
		/// The explicit 42 equals the value implicit numbering would give here, so the ids still
		/// run without gaps from 0 (PlayTheGame) to 44 (MultiplayerRoundsWon3).
		/// </summary>
		MultiplayerRoundsWon1=42,			//Multi Win 20 games		
		MultiplayerRoundsWon2,			//Multi Win 100 games
		MultiplayerRoundsWon3,			//Multi Win 300 games		
	}

	public static AchievementsController Instance
	{
		get {
			if (instance == null)
			{
				// Looks for a controller already loaded first; a new GameObject is created only
				// when none is found.
				instance = FindObjectOfType(typeof(AchievementsController)) as AchievementsController;
				if (instance == null)
				{
					GameObject go = new GameObject("AchievementsController");
					go.AddComponent<AchievementsController>();
					instance = go.GetComponent<AchievementsController>();
				}
				// Keeps the controller across scene loads so the cached reference stays valid.
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	static Dictionary<AchievementId, bool> incremental;
	
	void Awake ()
	{
		// With achievements disabled the Android side is never initialised, and SubmitAchievement
		// checks the same flag, so no unlock is attempted.
		if (ConfigData.ACHIEVEMENTS_ENABLED) {
			SetUpDictionary();
			AchievementsAndroid.Init ();
		}
	}

	public void ShowAchievements() {
		if (!ConfigData.ACHIEVEMENTS_ENABLED) return;
		AchievementsAndroid.ShowAchievements ();
	}

	public void SubmitAchievement(float progress, AchievementId achievementId)
	{
		if (!ConfigData.ACHIEVEMENTS_ENABLED) return;

		// Progress is a percentage; ratios above 1 give values over 100, which are clamped here,
		// and values below 100 have no effect.
		if (progress > 100.0f) progress = 100.0f;

		if (IsAchievementIncremental(achievementId)) {
				if (progress >= 100.0f) {
					AchievementsAnalytics.reportAchievementSubmission(achievementId);
				}
		} else {
			// Nothing here records earlier unlocks, so each qualifying call reports to analytics
			// and asks the Android service to unlock again.
			if (progress >= 100.0f) {
				AchievementsAnalytics.reportAchievementSubmission(achievementId);
				AchievementsAndroid.UnlockAchievement(achievementId);
			}
		}
	}

	public void ResetAllAchievements() {
		if (!ConfigData.ACHIEVEMENTS_ENABLED) return;
			AchievementsAndroid.ResetAchievements();
	}

	//call after pressing email login, google plus login, or gp authenticated
	public void UpdateWithEmailAuthenticated() {
		if (!ConfigData.ACHIEVEMENTS_ENABLED) return;

		// The flag is true only while the full set of checks below runs.
		updatingFromBackend = true;
		
		// Replays every stored-progress check after sign-in, so thresholds already reached are
		// submitted again.
		CheckGeneralLevelAchievements();
		CheckLevelStartAchievements();
		CheckMultiplayerGamesPlayedAchievements();
		CheckMultiplayerGamesWonAchievements();
		CheckStuffAchievements();

		updatingFromBackend = false;

		shouldShowPopupIOS = true;
	}

	public void UpdateWithLevelStart() {
		SubmitAchievement(100.0f, AchievementId.PlayTheGame);
		// Level numbers of 1000 and above count as night mode; level 1003, for example, also
		// submits PlayNightMode.
		if (Levels.Instance.getActiveLevel().number >= 1000) {
			SubmitAchievement(100.0f, AchievementId.PlayNightMode);
		}
	}

	public void CheckLevelStartAchievements() {
		// Submits PlayTheGame once per played level, so one pass can repeat the same id many
		// times; with no played levels nothing is submitted.
		for (int i=0; i<Levels.Instance.levels.Count;i++) {
			if (Levels.Instance.levels[i].levelPrefs.played) {
				SubmitAchievement(100.0f, AchievementId.PlayTheGame);
				if (Levels.Instance.levels[i].levelParams.number >= 1000) {
					SubmitAchievement(100.0f, AchievementId.PlayNightMode);
				}
			} 
		}
	}

	public void CheckGeneralLevelAchievements() {
		if (!ConfigData.ACHIEVEMENTS_ENABLED) return;
		CheckStarsAchievements();
		CheckPointsAchievements();
		CheckGoldAchievements();
		CheckTimePlayedAchievements();
	}

	public void CheckTimePlayedAchievements() {
		// Play time is compared in seconds: 900 s gives 900/600 = 1.5, so 150, clamped to 100, and
		// TimePlayed1 unlocks, while 900/3600 gives 25 for TimePlayed2 and nothing happens.
		float timePlayed = PrefsKeysMain.getTotalTimePlayed();

		//10 minutes played
		float multipleOf =  timePlayed / (10 * 60);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TimePlayed1);

		//1 hour played
		multipleOf = timePlayed / (1 * 60 * 60);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TimePlayed2);

		//5 hours played
		multipleOf = timePlayed / (5 * 60 * 60);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TimePlayed3);

		//30 hours played
		multipleOf = timePlayed / (30 * 60 * 60);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TimePlayed4);
	}

	public void CheckPointsAchievements() {
		// Points from free play, time challenge and multiplayer are summed; 450000 points give 150
		// for TotalPoints1, which unlocks, and 15 for TotalPoints2.
		int totalPoints = PrefsKeys.getTotalPointsFreePlay(0)+PrefsKeys.getTotalPointsTimeChallenge(0)+PrefsKeysMultiplayer.getTotalPointsMultiplayer(0);
		float multipleOf;
		multipleOf = (totalPoints / 300000.0f);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TotalPoints1);
		
		multipleOf = (totalPoints / 3000000.0f);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TotalPoints2);

		multipleOf = (totalPoints / 30000000.0f);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TotalPoints3);
	}
	public void CheckGoldAchievements() {
		// Gold bought counts alongside gold collected toward the same thresholds.
		int goldCollected = PrefsKeysMain.getTotalGoldCollected() + PrefsKeysMain.getTotalGoldBought ();
		float multipleOf;
		multipleOf = goldCollected / 5000.0f;
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TotalGold1);
		
		multipleOf = goldCollected / 40000.0f;
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TotalGold2);
		
		multipleOf = goldCollected / 300000.0f;
		SubmitAchievement(multipleOf * 100.0f, AchievementId.TotalGold3);
	}

	public void CheckStarsAchievements() {
		int starredLevels = 0;
		int threeStarredLevels = 0;
		LevelParams levelParams;
		for (int i=0; i<Levels.Instance.levels.Count;i++) {



			levelParams = Levels.Instance.levels[i].levelParams;
			// A level counts as starred once its stored stars exceed zero; only starred levels are
			// then tested for three stars.
			if (Levels.Instance.getLevelPrefs(levelParams).stars>0) {
				starredLevels += 1;

				//1 star at any level
				SubmitAchievement(100.0f, AchievementId.OneStarAnyLevel);

				//1 star shop at night
				if ((levelParams.number==1001)&&(levelParams.partNumber==0)&&(levelParams.type == PrefsKeys.LevelType.House)) {
					// Only the house level numbered 1001 with part 0 qualifies.
					SubmitAchievement(100.0f, AchievementId.OneStarShopAtNight);
				}

				//3 stars at any level
				if (Levels.Instance.getLevelPrefs(Levels.Instance.levels[i].levelParams).stars>=3) {
					threeStarredLevels += 1;
					SubmitAchievement(100.0f, AchievementId.EarnThreeStars1);
				}
			}
		}
		//1 star on each level
		float multipleOf = (float)starredLevels / (float)Levels.Instance.levels.Count;
		SubmitAchievement(100.0f * multipleOf, AchievementId.OneStarEachLevel);
		
		multipleOf = (float)threeStarredLevels / (float)5;
		SubmitAchievement(100.0f * multipleOf, AchievementId.EarnThreeStars2);

		multipleOf = (float)threeStarredLevels / (float)Levels.Instance.levels.Count;
		SubmitAchievement(100.0f * multipleOf, AchievementId.EarnThreeStars3);
	}

	public void UpdateAfterMultiplayerRound(CharacterData character, bool hasWon) {
		// Win checks run only after a won round. Rounds played, points, gold and time are
		// rechecked after every round, while stars are not.
		if (hasWon) {
			CheckMultiplayerGamesWonAchievements ();
			UpdateConditionalMultiplayerWins (character);
		}

		CheckMultiplayerGamesPlayedAchievements ();

		CheckPointsAchievements ();

		CheckGoldAchievements ();

		CheckTimePlayedAchievements ();
	}

	public void CheckMultiplayerGamesPlayedAchievements() {
		int roundsCompleted = PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(0);
		float multipleOf;
		//Play 20 games (GPG: MultiplayerRoundsPlayed1 )
		multipleOf = (roundsCompleted / 20.0f);
		SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerRoundsPlayed1);

		//Play 100 games (GPG: MultiplayerRoundsPlayed2 )
		multipleOf = (roundsCompleted / 100.0f);
		SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerRoundsPlayed2);

		//Play 300 games (GPG: MultiplayerRoundsPlayed3 )
		multipleOf = (roundsCompleted / 300.0f);
		SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerRoundsPlayed3);
	}

	public void CheckMultiplayerGamesWonAchievements() {
		int roundsWon = PrefsKeysMultiplayer.getMultiplayerRoundsWon(0);
		float multipleOf;

		// MultiplayerWin and the win-count tiers are checked only once a win is recorded; the
		// streak and per-level checks below run regardless.
		if (roundsWon > 0) {	//GPG: MultiplayerWin (Play/win a multi)
			SubmitAchievement(100.0f, AchievementId.MultiplayerWin);

			//Win 20 games (GPG: MultiplayerRoundsWon1 )
			multipleOf = (roundsWon / 20.0f);
			SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerRoundsWon1);
			
			//Win 100 games (GPG: MultiplayerRoundsWon2 )
			multipleOf = (roundsWon / 100.0f);
			SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerRoundsWon2);
			
			//Win 300 games (GPG: MultiplayerRoundsWon3 )
			multipleOf = (roundsWon / 300.0f);
			SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerRoundsWon3);
		}

		// A stored streak of 3 unlocks MultiplayerWinsInRow1, while 3/10 gives 30 for
		// MultiplayerWinsInRow2.
		int roundsWonInARow = PrefsKeysMultiplayer.getGamesWonInTheRow(0);

		//GPG: MultiplayerWinsInRow1
		multipleOf = (roundsWonInARow / 3.0f);
		SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerWinsInRow1);

		//GPG: MultiplayerWinsInRow2
		multipleOf = (roundsWonInARow / 10.0f);
		SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerWinsInRow2);

		//Win each level (GPG: MultiplayerWinEachLevel)
		int completedLevels = 0;
		int possibleLevels = 0;
		// Only levels available in multiplayer count, and a level is completed once it has at
		// least one multiplayer win.
		for (int i=0; i<Levels.Instance.levels.Count;i++) {
			if (Levels.Instance.levels[i].multiplayerParams.availableInMultiplayer)	{
				possibleLevels++;
				if (Levels.Instance.levels[i].levelPrefs.roundsWonMultiplayer > 0) {
					completedLevels++;
				}
			}
		}
		
		// With no multiplayer levels this is 0/0 = NaN, which never passes the 100 test, so
		// nothing unlocks.
		multipleOf = (float)completedLevels/(float)possibleLevels;
		SubmitAchievement(100.0f * multipleOf, AchievementId.MultiplayerWinEachLevel);
	}

	public void UpdateConditionalMultiplayerWins(CharacterData character) {
		// Each character achievement accepts either of two stored character numbers; a win with
		// any other number submits nothing.
		if (character.prefsParams.number == 12 || character.prefsParams.number == 13) {	//GPG: MultiplayerWinCollie (win 1st/3rd(!) collie)
			SubmitAchievement(100.0f, AchievementId.MultiplayerWinCollie);
		} else if (character.prefsParams.number == 14 || character.prefsParams.number == 15) {	//GPG: MultiplayerWinBulldog (win 1st/3rd(!) bulldog)
			SubmitAchievement(100.0f, AchievementId.MultiplayerWinBulldog);		
		} else if (character.prefsParams.number == 20 || character.prefsParams.number == 21) {	//GPG: MultiplayerWinWolf (win 1st/2nd wolf)
			SubmitAchievement(100.0f, AchievementId.MultiplayerWinWolf);		
		}
	}

	public void CheckStuffAchievements() {
		CheckCharacterAchievements();
		CheckHatAchievements();
		CheckCollarAchievements();
		CheckGlassesAchievements();
	}

	public void CheckHatAchievements() {
		// Hats are matched by stored number, 7 and 5, and must also be unlocked.
		for (int i = 0; i < StuffSingleton.Instance.hats.Count; i++) {
			//Punk hat
			if (StuffSingleton.Instance.hats[i].prefsParams.number == 7 && StuffSingleton.Instance.hats[i].prefsParams.unlocked) {
				SubmitAchievement(100.0f, AchievementId.Punk);
			}
			//Pirate hat
			if (StuffSingleton.Instance.hats[i].prefsParams.number == 5 && StuffSingleton.Instance.hats[i].prefsParams.unlocked) {
				SubmitAchievement(100.0f, AchievementId.Pirate);
			}
		}
	}

	public void CheckCollarAchievements() {

	}

	public void CheckGlassesAchievements() {
		for (int i = 0; i < StuffSingleton.Instance.glasses.Count; i++) {
			//SwAg glasses
			if (StuffSingleton.Instance.glasses[i].displayName.Equals("SwAg") && StuffSingleton.Instance.glasses[i].prefsParams.unlocked) {
				SubmitAchievement(100.0f, AchievementId.Swag);
			}
		}
	}

	public void CheckCharacterAchievements() {
		int unlockedCharactersCount = 0;
		for (int chCounter = 0; chCounter < MainCharacters.Instance.characters.Count; chCounter++) {
			// Counts unlocked characters: 5 give 250 for DogsOwned1, which unlocks, 62.5 for
			// DogsOwned2 and 25 for DogsOwned3.
			if (MainCharacters.Instance.characters[chCounter].prefsParams.unlocked) 
				unlockedCharactersCount++;
		}

		float multipleOf;
		
		multipleOf = (unlockedCharactersCount / 2.0f);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.DogsOwned1);
		
		multipleOf = (unlockedCharactersCount / 8.0f);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.DogsOwned2);
		
		multipleOf = (unlockedCharactersCount / 20.0f);
		SubmitAchievement(multipleOf * 100.0f, AchievementId.DogsOwned3);
	}




	private static void SetUpDictionary()
	{
	}
	
	private static bool IsAchievementIncremental(AchievementsController.AchievementId achievementId)
	{
		return false;
	}
}
