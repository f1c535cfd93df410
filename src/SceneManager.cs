/// <summary>
/// Names of the game's scenes.
/// </summary>
public static class SceneManager {

	/// <summary>
	/// Being const, each value is copied into its callers at compile time, so a change here reaches
	/// other assemblies only once they are rebuilt.
	/// </summary>
	public const string preSplashScreen = "PreSplashScreen";
	public const string splashScreen = "SplashScreen";
	public const string secondSplashScreen = "SecondSplashScreen";
	public const string backendConnector = "BackendConnector";
	public const string mainMenu = "MainMenu";
	public const string chooseLevel = "ChooseLevel";
	public const string catCustomization = "CatCustomization";
	/// <summary>
	/// Unlike the other values, this one, "MultiplayerSelection", does not follow its field name.
	/// </summary>
	public const string multiplayerGameSelect = "MultiplayerSelection";
	public const string loading = "Loading";
	public const string settings = "Settings";
	public const string logoutHandler = "LogoutHandler";
}
