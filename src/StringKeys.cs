/// <summary>
/// Holds string constants for language names, screen text, account and multiplayer messages, server
/// regions, loading states, daily rewards and in-app purchase titles. Because they are const, each
/// value is compiled into every place that reads it, so code in another assembly keeps the old text
/// until it is rebuilt.
/// </summary>
public class StringKeys
{
	/// <summary>
	/// The four language values are capitalized, unlike most of the lowercase phrases below.
	/// </summary>
	public const string ENGLISH = "English";

	public const string FRENCH = "French";

	public const string GERMAN = "German";

	public const string SPANISH = "Spanish";

	/// <summary>
	/// From here, most values are the constant's name in lowercase, with spaces in place of
	/// underscores.
	/// </summary>
	public const string GAME_OVER = "game over";

	public const string POINTS = "points";

	public const string NEW_RECORD = "new record";

	public const string YOUR_SCORE = "your score";

	public const string BEST = "best";

	public const string SHARE = "share";

	public const string GO = "go";

	public const string TIME_CHALLENGE_ABORT = "time challenge abort";

	public const string WITH_YOUR_FRIENDS = "with your friends";

	public const string TWITTER_TITLE = "twitter title";

	public const string TWITTER_DESCRIPTION = "twitter description";

	public const string FACEBOOK_TITLE = "facebook title";

	public const string FACEBOOK_DESCRIPTION = "facebook description";

	public const string PROMO_SCREEN_LINK = "promo screen link";

	public const string CONGRATULATIONS = "congratulations";

	public const string AUTHORIZATION_FAILED = "authorization failed";

	public const string POST_NOT_SEND = "post not send";

	public const string PURCHASE_SUCCESS = "purchase success";

	public const string NO_INTERNET_ACCESS = "no internet access";

	/// <summary>
	/// The value spells out the whole sentence that the long name encodes.
	/// </summary>
	public const string NO_MONEY_WAS_TAKEN_FROM_YOUR_ACCOUNT = "no money was taken from your account";

	public const string FACEBOOK_SCORE = "facebook score";

	public const string SOMETHING_WENT_WRONG = "something went wrong";

	public const string TIME_CHALLENGE_DESCRIPTION = "time challenge description";

	public const string START_TIME_CHALLENGE = "start time challenge";

	public const string TO_CHANGE_QUALITY = "to change quality";

	/// <summary>
	/// NO, YES and OK hold the bare lowercase words, with no punctuation.
	/// </summary>
	public const string NO = "no";

	public const string YES = "yes";

	public const string OK = "ok";

	public const string NEW_LEVEL_UNLOCKED = "new level unlocked";

	public const string NEW_CAT_UNLOCKED = "new cat unlocked";

	public const string NEW_STUFF_UNLOCKED = "new stuff unlocked";

	public const string FAILED_TO_PURCHASE = "failed to purchase";

	public const string COMPLETE_PREVIOUS_TIME_CHALLENGE = "complete previous time challenge";

	public const string WOULD_YOU_LIKE_TO_GO_THERE = "would you like to go there";

	public const string QUALITY = "quality";

	public const string SOUND = "sound";

	public const string MUSIC = "music";

	public const string GAMEPLAY_RECORDING = "gameplay recording";

	public const string FACE_RECORDING = "face recording";

	public const string LOW = "low";

	public const string MEDIUM = "medium";

	public const string HIGH = "high";

	public const string BUY = "buy";

	/// <summary>
	/// IN holds a single short word.
	/// </summary>
	public const string IN = "in";

	public const string BUY_FULL = "buy full";

	public const string MORE_GAMES = "more games";

	public const string SIGN_IN = "sign in";

	public const string LOGGED = "logged";

	public const string TRY_TO_DESTROY_TV = "try to destroy tv";

	public const string GET_POINTS_BY_DESTROYING_STUFF = "get points by destroying stuff";

	public const string I_AM_HUNGRY_BRING_ME_SOME_FOOD = "i am hungry bring me some food";

	public const string CATCH_THE_PUPPY = "catch the puppy";

	/// <summary>
	/// The value has more words than the name, with "he is hungry" at the end, so code must match
	/// on the value and not on a name-derived guess.
	/// </summary>
	public const string BRING_SOME_FOOD_FOR_THE_PUPPY = "bring some food for the puppy he is hungry";

	public const string PUPPY_LIKES_MEAT_BRING_HIM_SOME_SAUSAGE_OR_STEAK = "puppy likes meat bring him some sausage or steak";

	public const string TUTORIAL_JOYSTICK = "tutorial joystick";

	public const string TUTORIAL_JUMP_BUTTON = "tutorial jump button";

	public const string TUTORIAL_SCRATCH_BUTTON = "tutorial scratch button";

	public const string TUTORIAL_BOOST_BUTTON = "tutorial boost button";

	public const string TUTORIAL_INTERACTION = "tutorial interaction";

	public const string TUTORIAL_TIME_CHALLENGE = "tutorial time challenge";

	public const string TUTORIAL_COMBO = "tutorial combo";

	/// <summary>
	/// From here to 152 the values are full sentences in sentence case, not name-derived lowercase
	/// phrases.
	/// </summary>
	public const string TUTORIAL_GET_POINTS = "Get points by destroying items";

	public const string TUTORIAL_DESTROY_GROUP = "Destroy group of objects to perform combo";

	public const string TUTORIAL_BREAK_VASES = "Break these vases";

	/// <summary>
	/// The account values from here onward mix sentence-case prompts with lowercase validation
	/// phrases, so compare them exactly as written.
	/// </summary>
	public const string ACCOUNT_ENTER_EMAIL = "Enter e-mail address";

	public const string ACCOUNT_ENTER_PASSWORD = "Enter password";

	public const string ACCOUNT_CONFIORM_PASSWORD = "Confirm password";

	public const string ACCOUNT_VALIDATION_EMAIL_INCORRECT = "email address is incorrect";

	public const string ACCOUNT_VALIDATION_EMAIL_NOT_REGISTERED = "given email address has not been registered";

	/// <summary>
	/// The minimum length of 6 in this message is literal text, so it has to be edited here if the
	/// length rule it describes changes.
	/// </summary>
	public const string ACCOUNT_VALIDATION_PASSWORD_TOO_SHORT = "password should be at least 6 characters long";

	public const string ACCOUNT_VALIDATION_PASSWORD_NOT_MATCH = "passwords do not match";

	public const string ACCOUNT_VALIDATION_PASSWORD_INCORRECT = "password incorrect";

	/// <summary>
	/// This value ends with an exclamation mark, unlike the other validation messages.
	/// </summary>
	public const string ACCOUNT_VALIDATION_ACCOUNT_EXISTS = "This email address is already taken!";

	public const string ACCOUNT_VALIDATION_USER_DOESNT_EXIST = "account does not exist";

	public const string ACCOUNT_VALIDATION_CHECK_EMAIL_PASSWORD = "Check your email for new password";

	public const string ACCOUNT_REGISTRATION_SUCCESS = "account has been created";

	/// <summary>
	/// The value stops at "as" with no trailing space.
	/// </summary>
	public const string ACCOUNT_SIGN_IN_SUCCESS = "successfully logged in as";

	public const string ACCOUNT_SESSION_EXPIRED = "Session expired. Restart the app and try again later.";

	public const string ACCOUNT_SESSION_NOT_FOUND = "Connection errror. Restart the app and try again later.";

	/// <summary>
	/// ACCOUNT_CONNECTION_ERROR and ACCOUNT_CONNECTION_ERROR_CERTAIN hold the same text, so a
	/// string that equals one also equals the other.
	/// </summary>
	public const string ACCOUNT_CONNECTION_ERROR = "Network error. Check your internet connection and try again later.";

	public const string ACCOUNT_CONNECTION_ERROR_CERTAIN = "Network error. Check your internet connection and try again later.";

	public const string ACCOUNT_LOGGED_OUT_BY_OTHER_LOGIN = "Yo're logged in on another device. Plaese logout.";

	public const string ACCOUNT_UNIVERSAL_ERROR = "Something went wrong. Please try again later";

	/// <summary>
	/// The multiplayer mode, type and visibility values from here to 206 are lowercase single words
	/// or short phrases.
	/// </summary>
	public const string MULTIPLAYER_GAME_MODE = "game mode";

	public const string MULTIPLAYER_GAME_TYPE = "game type";

	public const string MULTIPLAYER_GAME_PUBLIC = "public";

	public const string MULTIPLAYER_GAME_PRIVATE = "private";

	/// <summary>
	/// MULTIPLAYER_TIMECHALLENGE holds "time challenge", which is a different string from the "time
	/// challenge ..." values of the TIME_CHALLENGE constants above.
	/// </summary>
	public const string MULTIPLAYER_TIMECHALLENGE = "time challenge";

	public const string MULTIPLAYER_FREERUN = "freerun";

	public const string MULTIPLAYER_MODE_MULTIPLAYER = "multiplayer";

	public const string MULTIPLAYER_MODE_SINGLEPLAYER = "singleplayer";

	/// <summary>
	/// The room errors from here to 212 are sentence-case phrases with no final period.
	/// </summary>
	public const string ROOM_FULL_ERROR = "Room is full";

	public const string ROOM_NOT_EXIST_ERROR = "Room does not exist";

	public const string CREATE_ROOM_ERROR = "Room with this name already exists";

	public const string NETWORK_ERROR = "disconnected from server";

	public const string PING_ERROR = "ping kick";

	/// <summary>
	/// IDLE_ERROR and INVALID_NICKNAME hold full sentences, unlike NETWORK_ERROR and PING_ERROR,
	/// which are short lowercase phrases.
	/// </summary>
	public const string IDLE_ERROR = "You have been kicked out of the game for being inactive for too long.";

	public const string INVALID_ROOM_NAME = "enter a valid room name";

	public const string INVALID_NICKNAME = "Please, enter a valid nickname";

	public const string MULTIPLAYER_CONNECTED = "Connected";

	/// <summary>
	/// The three MULTIPLYAER constants keep that spelling in their names, and any reference to them
	/// must use it as written.
	/// </summary>
	public const string MULTIPLYAER_TO = "to";

	public const string MULTIPLYAER_DISCONNECTED = "Disconnected";

	public const string MULTIPLYAER_RECONNECT_AFTER_PAUSE = "would you like to join the previous game?";

	public const string MULTIPLAYER_TYPE_HERE = "You can type here";

	/// <summary>
	/// The region values from here to 242 are capitalized place names.
	/// </summary>
	public const string EUROPE = "Europe";

	public const string UNITED_STATES = "United States";

	public const string ASIA = "Asia";

	public const string JAPAN = "Japan";

	public const string AUSTRALIA = "Australia";

	/// <summary>
	/// The loading-state values from here to 250 are lowercase single words, apart from "time left"
	/// and "starting up".
	/// </summary>
	public const string TIME_LEFT = "time left";

	public const string STARTING_UP = "starting up";

	public const string INITIALIZING = "initializing";

	public const string CONNECTING = "connecting";

	/// <summary>
	/// The daily-reward values are lowercase.
	/// </summary>
	public const string DAILY_REWARD_DAY = "day";

	public const string DAILY_REWARD_COLLECT = "collect";

	public const string DAILY_REWARD_COME_BACK_TOMMOROW = "come back tommorow for another reward";

	public const string DAILY_REWARD_DAILY_REWARD = "daily reward";

	/// <summary>
	/// The in-app titles from here to 272 are in sentence case.
	/// </summary>
	public const string INAPP_TITLE_STARTER_PACK = "Starter pack";

	public const string INAPP_TITLE_SMALL_BOX_OF_GEMS = "Small box of gems";

	public const string INAPP_TITLE_BOWL_OF_GOLD = "Bowl of gold";

	public const string INAPP_TITLE_BOWL_OF_GEMS = "Bowl of gems";

	public const string INAPP_TITLE_BOX_OF_GEMS = "Box of gems";

	/// <summary>
	/// The value shares no words with the constant name, and the same holds for the next title, so
	/// the name gives no clue to the text shown.
	/// </summary>
	public const string INAPP_TITLE_BILL_DOGS = "Catefeller";

	public const string INAPP_TITLE_DOG_OF_WALL_STREET = "Cat of wall street";
}
