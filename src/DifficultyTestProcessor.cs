/*
 * Holds per-level star-score tables for a difficulty A/B test and writes the table chosen by a
 * variant name into the game's level data. processDifficultyTest maps the variant string to a
 * table, and processModifiersList looks up each listed level through Levels.Instance and
 * overwrites its one-, two- and three-star point thresholds. Every table covers the same ten
 * levels in the same order, and a later call replaces whatever an earlier call wrote.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultyTestProcessor : MonoBehaviour {

	/// <summary>
	/// Each entry pairs a LevelParams (level type and two indices) with three point values.
	/// processModifiersList copies these values into the level's star1, star2 and star3 fields. In
	/// this table every value is higher than the matching value in each table below.
	/// processDifficultyTest never selects it.
	/// </summary>
	public static List <LevelDifficultyModifier> GC100And10and1	= new List<LevelDifficultyModifier> () {
		//0-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 0, 0),  10000, 11700, 13200 )
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 0, 0),  12200, 13400, 14200 )

		//1-1
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 0),   22900,	27000,	31700 )
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 1),   22600, 28200,	33700 )
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 1, 0), 31700,	36000, 40300 )

		//2-1
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 0),  34000, 37700, 49400 )
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 1),  39100, 43400, 45300 )
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 2, 0), 45200, 48000, 51500 )





		//3-1
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 0), 72000, 84200, 99700 )
		,new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 1), 74900, 83700, 91800 )

		};
		
		/// <summary>
		/// Across the five tables processDifficultyTest uses, no threshold rises on the way from
		/// hard through quiteHard, normal and quiteEasy to easy. For House 1-0 this goes from
		/// 7000/10000/15000 down to 3600/6500/8500.
		/// </summary>
		public static	List <LevelDifficultyModifier> hardModifier	= new List<LevelDifficultyModifier> () {
			//0-1
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 0, 0),  1, 2000, 4000 ),
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 0, 0), 3000, 5000, 9000 ),
			
			//1-1
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 0),   7000,	10000,	15000 ),
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 1),   7500, 11000,	17500 ),
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 1, 0),  15000,	22000, 30000 ),
			
			//2-1
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 0),  17000, 24000, 30000 ),
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 1),  20000, 25000, 32000 ),
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 2, 0), 25000, 30000, 40000 ),

			//3-1
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 0), 36000, 50000, 65000 ),
			new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 1), 45000, 55000, 70000 ),

			
		};


	/// <summary>
	/// Selected by the variant "quiteHard"; for House 0-0 it gives 1/1500/3200.
	/// </summary>
	public static	List <LevelDifficultyModifier> quiteHardModifier	= new List<LevelDifficultyModifier> () {
		//0-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 0, 0),  1, 1500, 3200 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 0, 0), 2500, 4500, 8000 ),
		
		//1-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 0),   6000,	9000,	12000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 1),   6500, 10000,	14000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 1, 0),  12000,	18000, 27000 ),
		
		//2-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 0),  15000, 20000, 27000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 1),  17000, 22000, 30000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 2, 0), 20000, 28000, 37000 ),		

		//3-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 0),  33000, 45000, 55000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 1),  40000, 50000, 65000 ),
	};


	/// <summary>
	/// Selected by "normal". Its House 0-0 row is the same as the one in quiteEasyModifier.
	/// </summary>
	public static	List <LevelDifficultyModifier> normalModifier	= new List<LevelDifficultyModifier> () {
		//0-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 0, 0),  1, 1000, 2200 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 0, 0), 2000, 4200, 7200 ),
		
		//1-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 0),   5000,	7500,	10000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 1),   5500, 7500,	10500 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 1, 0),  10000,	16000, 24000 ),
		
		//2-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 0),  12500, 18000, 25000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 1),  14000, 20000, 28000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 2, 0), 16000, 26000, 35000 ),		

		//3-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 0),  30000, 40000, 50000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 1),  35000, 45000, 60000 ),
	};
	/// <summary>
	/// Selected by "quiteEasy".
	/// </summary>
	public static	List <LevelDifficultyModifier> quiteEasyModifier	= new List<LevelDifficultyModifier> () {
		//0-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 0, 0),  1, 1000, 2200 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 0, 0), 2000, 3500, 6000 ),
		
		//1-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 0),4200,	6500,	9000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 1),4800, 7000,	9500 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 1, 0), 9000,	14000, 22000 ),
		
		//2-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 0), 11000, 16000, 22000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 1), 13000, 17000, 24000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 2, 0), 15000, 24000, 32000 ),		
		
		//3-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 0), 25000, 35000, 45000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 1), 30000, 40000, 55000 ),
	};
	/// <summary>
	/// Selected by "easy"; for each level it has the lowest values of the five selectable tables.
	/// </summary>
	public static	List <LevelDifficultyModifier> easyModifier	= new List<LevelDifficultyModifier> () {
		//0-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 0, 0),  1, 1000, 2000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 0, 0), 1500, 3000, 5500 ),
		
		//1-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 0), 3600,	6500,	8500 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 1, 1), 4500, 6500,	9000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 1, 0), 7500,	12500, 20000 ),
		
		//2-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 0), 10000, 15000, 20000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 2, 1), 12000, 16000, 22000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.Garden, 2, 0), 14000, 22000, 30000 ),		
		
		//3-1
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 0), 20000, 30000, 40000 ),
		new LevelDifficultyModifier(new LevelParams (PrefsKeys.LevelType.House, 3, 1), 25000, 35000, 50000 ),
	};

	/// <summary>
	/// Each modifier is applied to the LevelData that getLevelData returns for its LevelParams. An
	/// empty list changes nothing.
	/// </summary>
	public static void processModifiersList (List <LevelDifficultyModifier> modifiers) {
		LevelData data = new LevelData ();
		for (int i = 0; i < modifiers.Count; i++) {
			data = Levels.Instance.getLevelData (modifiers[i].levelParams);
			// Skips lookups that come back with no levelParams or with type None, so levels the
			// game does not have are left alone.
			if(data.levelParams != null && data.levelParams.type != PrefsKeys.LevelType.None){
				data.pointsOneStar = modifiers[i].star1;
				data.pointsTwoStar = modifiers[i].star2;
				data.pointsThreeStar = modifiers[i].star3;
			}
		}
	}

	/// <summary>
	/// Entry point for both applied and active DIFFICULTY001 tests.
	/// </summary>
	public static void processDifficultyTest (string variant) {
		Debug.Log ("<color='lime'>processDifficultyTest : + "+ variant +"</color>");
		List <LevelDifficultyModifier> modifier = new List<LevelDifficultyModifier>();
		bool found = true;
		// The match is exact and case-sensitive: "hard" selects hardModifier, but "Hard" or a null
		// variant falls through to default.
		switch (variant) {
		case "easy":
			modifier = easyModifier;
			break;
		case "hard":
			modifier = hardModifier;
			break;
		case "quiteEasy":
			modifier = quiteEasyModifier;
			break;
		case "quiteHard":
			modifier = quiteHardModifier;
			break;
		case "normal":
			modifier = normalModifier;
			break;
		default:
			found = false;
			break;
		}
		// An unknown variant leaves the current thresholds as they are instead of applying an
		// empty list.
		if (found) {
			processModifiersList (modifier);
		}
	}
}
