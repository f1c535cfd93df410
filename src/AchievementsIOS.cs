/// <summary>
/// Store identifiers kept beside AchievementId. The strings must match the ids configured on the
/// store side exactly, so changing one breaks that unlock.
/// </summary>
public class AchievementsIOS {
	//ids
	//achievements_events
	public static string ID_PLAY_THE_GAME = "dog_play_the_game";		//Play the game for the first time
	public static string ID_EAT_THE_MEAL = "dog_eat_the_meal";			//Eat the Meal
	public static string ID_RIDE_THE_VACUUM_CLEANER = "dog_ride_vacuum_cleaner";		//Ride the Vacuum Cleaner
	public static string ID_OPEN_THE_FRIDGE = "dog_open_the_fridge";	//Open the fridge
	/// <summary>
	/// The spelling "lawmower" is part of the identifier and must stay as is.
	/// </summary>
	public static string ID_START_THE_LAWNMOWER = "dog_start_the_lawmower";//Start the Lawmower
	public static string ID_DESTROY_THE_WATER_TOWER = "dog_destroy_water_tower";	//Destroy the water tower
	public static string ID_STOP_THE_GIG = "dog_stop_the_gig";			//Stop the gig
	public static string ID_PYROMANIAC = "dog_pyromaniac";				//Pyromaniac
	public static string ID_SHEPHERDS_DOG = "dog_shepherds_dog";		//Shepherd's dog
	public static string ID_ONE_STAR_ANY_LEVEL = "dog_1_star_any_level";				//Get 1 star on any level
	public static string ID_ONE_STAR_EACH_LEVEL = "dog_1_star_each_level";				//Get 1 star on each level
	public static string ID_SWAG = "dog_swag";							//SwAg glasses
	public static string ID_PUNK = "dog_punk";							//Punk hat
	public static string ID_PIRATE = "dog_pirate";						//Pirate hat
	public static string ID_TOTAL_POINTS_1 = "dog_total_points_1";		//Get 300 000 Points
	public static string ID_TOTAL_POINTS_2 = "dog_total_points_2";		//Get 3 000 000 Points
	public static string ID_TOTAL_POINTS_3 = "dog_total_points_3";		//Get 30 000 000 Points
	public static string ID_3_STARS_1 = "dog_3_stars_1";				//Earn 3 stars on any level
	public static string ID_3_STARS_2 = "dog_3_stars_2";				//Earn 3 stars on 5 levels
	public static string ID_3_STARS_3 = "dog_3_stars_3";				//Earn 3 stars on all levels
	public static string ID_PLAY_TIME_1 = "dog_play_time_1";			//10 minutes played
	public static string ID_PLAY_TIME_2 = "dog_play_time_2";			//1 hour played
	public static string ID_PLAY_TIME_3 = "dog_play_time_3";			//5 hours played
	public static string ID_PLAY_TIME_4 = "dog_play_time_4";			//30 hours played
	public static string ID_GOLD_1 = "dog_collect_gold_1";				//Collect/spend 5 000 gold
	public static string ID_GOLD_2 = "dog_collect_gold_2";				//Collect/spend 40 000 gold
	public static string ID_GOLD_3 = "dog_collect_gold_3";				//Collect/spend 300 000 gold
	public static string ID_DOGS_OWNED_1 = "dog_own_dogs_1";			//Unlock 2 dogs
	public static string ID_DOGS_OWNED_2 = "dog_own_dogs_2";			//Unlock 8 dogs
	public static string ID_DOGS_OWNED_3 = "dog_own_dogs_3";			//Unlock 20 dogs

	public static string ID_PLAY_NIGHT_MODE = "dog_play_night_mode";	//Play the game in night mode
	public static string ID_ONE_STAR_SHOP_NIGHT = "dog_one_star_shop_night";	//Get 1 star shop at night

	public static string ID_WIN_MULTIPLAYER_ROUND = "dog_win_multiplayer_round";		//MultiplayerWin (Play/win a multi)
	public static string ID_WIN_MULTIPLAYER_ROUND_COLLIE = "dog_win_multiplayer_round_collie";		//MultiplayerWinCollie (win 1st/3rd(!) collie)
	public static string ID_WIN_MULTIPLAYER_ROUND_BULLDOG = "dog_win_multiplayer_round_bulldog";//MultiplayerWinBulldog (win 1st/3rd(!) bulldog)
	public static string ID_WIN_MULTIPLAYER_ROUND_WOLF = "dog_win_multiplayer_round_wolf";		//MultiplayerWinWolf (win 1st/2nd wolf)

	public static string ID_MULTIPLAYER_WINS_ROW_1 = "dog_multiplayer_wins_in_a_row_1";			//MultiplayerWinsInRow1
	public static string ID_MULTIPLAYER_WINS_ROW_2 = "dog_multiplayer_wins_in_a_row_2";			//MultiplayerWinsInRow2

	public static string ID_MULTIPLAYER_GAMES_PLAYED_1 = "dog_play_multiplayer_games_1";			//Play 20 games		(MultiplayerRoundsPlayed1	)
	public static string ID_MULTIPLAYER_GAMES_PLAYED_2 = "dog_play_multiplayer_games_2";			//Play 100 games	(MultiplayerRoundsPlayed2	)
	public static string ID_MULTIPLAYER_GAMES_PLAYED_3 = "dog_play_multiplayer_games_3";			//Play 300 games	(MultiplayerRoundsPlayed3	)
	public static string ID_MULTIPLAYER_WINS_1 = "dog_win_multiplayer_games_1";						//Win 20 games		(MultiplayerRoundsWon1	)
	public static string ID_MULTIPLAYER_WINS_2 = "dog_win_multiplayer_games_2";						//Win 100 games		(MultiplayerRoundsWon2	)
	public static string ID_MULTIPLAYER_WINS_3 = "dog_win_multiplayer_games_3";						//Win 300 games		(MultiplayerRoundsWon3	)

	/// <summary>
	/// The id says "map" while the enum says "level"; both name the same achievement.
	/// </summary>
	public static string ID_MULTIPLAYER_WIN_EACH_MAP = "dog_multiplayer_win_each_map";	//MultiplayerWinEachLevel


}
