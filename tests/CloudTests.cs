/*
 * Runs the game end to end with xUnit against a data folder whose braincloud.json holds the
 * cloud's profiles, global properties and files. Each test then checks both the game's state and
 * what the file holds afterwards. Seeded writes that file before a test boots with Game.Start, and
 * Cloud and Profile parse it back. Type, Press and Shown work the authentication popup by object
 * name and read the validation popup's text. Several tests change static settings and the current
 * culture, which Dispose sets back after each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>The brainCloud side from the start: braincloud.json seeded in the data folder, the boot's anonymous sign-in after the retry wait.</summary>
public class CloudTests : IDisposable
{
	/// <summary>
	/// Every boot in these tests passes this same value to Game.Start or Game.Restart.
	/// </summary>
	const float SignedIn = 35;

	// Statics the properties and A/B tests change; set back after each test.
	public void Dispose()
	{
		ConfigData.GLOBAL_POINTS_MULTIPLIER = 1f;
		// The boot test switches to a culture that writes decimals with a comma, so the invariant
		// culture is restored for the next test.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		ConfigData.USE_CLOUD_LOGIN = false;
		InAppValues.InApp_1_Gems = 15;
		InAppValues.InApp_2_Gems = 75;
		AdSettings.threshold_start_first_inter_IOS = 150;
		// Both A/B lists are replaced with new empty lists rather than cleared.
		ABTestSettings.activeTests = new List<ABTest>();
		ABTestSettings.appliedTests = new List<string[]>();
	}

	/// <summary>A fresh data folder whose braincloud.json holds these global properties and one file.</summary>
	static string Seeded(params string[] properties)
	{
		string dir = Game.Fresh();
		JsonObject globals = new JsonObject();
		// Properties come as name and value pairs: Seeded("a", "1") stores globalProperties.a as
		// an object with name a and value "1". Values are always written as strings, and an odd
		// count throws at the missing value.
		for (int i = 0; i < properties.Length; i += 2)
		{
			globals[properties[i]] = new JsonObject { ["name"] = properties[i], ["value"] = properties[i + 1] };
		}
		JsonObject data = new JsonObject
		{
			["profiles"] = new JsonObject(),
			["globalProperties"] = globals,
			["files"] = new JsonArray(new JsonObject { ["fileName"] = "ads.txt", ["absoluteUrl"] = "http://cdn.example.com/ads.txt" })
		};
		// CreateDirectory runs before the write because WriteAllText does not create folders, and
		// it does nothing if the folder already exists.
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "braincloud.json"), data.ToJsonString());
		return dir;
	}

	/// <summary>
	/// A single name and value pair, ready to pass to Seeded, that turns on cloud login for the
	/// tests that register or sign in.
	/// </summary>
	static readonly string[] cloudLogin = { "global_USE_CLOUD_LOGIN_android_2100", "1" };

	static JsonObject Cloud(string dir)
	{
		return (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "braincloud.json")));
	}

	static JsonObject Profile(string dir, string email)
	{
		return Profile(Cloud(dir), email);
	}

	static JsonObject Profile(JsonObject cloud, string email)
	{
		// Single throws if no profile or more than one has the email, so each lookup also checks
		// that exactly one profile has that email.
		return cloud["profiles"].AsObject().Select(p => p.Value.AsObject()).Single(p => (string)p["email"] == email);
	}

	static void Type(string field, string text)
	{
		GameObject.Find(field).GetComponent<UIInput>().value = text;
	}

	static void Press(string method)
	{
		GameObject.Find("AuthenticationPopup").SendMessage(method);
		// Each press is followed by two engine steps, so callers read Shown straight after it.
		Engine.Run(2);
	}

	static string Shown()
	{
		return GameObject.Find("ValidationPopup").GetComponent<ValidationPopup>().popupText.text;
	}

	static void Register(string email, string password)
	{
		Type("emailInput", email);
		Type("passwordInput", password);
		Press("registerPressed");
	}

	[Fact]
	public void BootSignsInReadsFilesAndAppliesAndCachesProperties()
	{
		// The points multiplier arrives as the string 1.5 and must still parse as 1.5 under the
		// German culture set below.
		string dir = Seeded("global_GLOBAL_POINTS_MULTIPLIER", "1.5", "InApp_1_Gems_android", "77");
		// On a device whose locale writes decimals with a comma.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Game.Start(SignedIn);
		Assert.Equal(0, Engine.ExceptionCount);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.True(BrainCloudConnect.Instance.IsAuthenticated());
		Assert.NotNull((string)Cloud(dir)["profiles"].AsObject().Single().Value["anonymousId"]);
		Assert.Equal(1.5f, ConfigData.GLOBAL_POINTS_MULTIPLIER);
		Assert.Equal(77, InAppValues.InApp_1_Gems);
		// The value is cached under the name without its _android suffix.
		Assert.Equal(77, PrefsKeysBackend.getBackendKeyInt("InApp_1_Gems", 0));
		// The file was seeded with an http address and is expected back as https.
		Assert.Equal("https://cdn.example.com/ads.txt", BrainCloudFiles.Instance.getFileUrlFromName("ads.txt"));
	}

	[Fact]
	public void RegisterInThePopupAttachesTheEmailAndCreatesTheEntities()
	{
		string dir = Seeded(cloudLogin);
		Game.Start(SignedIn);
		GameObject.Find("signInButton").SendMessage("OnClick");
		Assert.True(GameObject.Find("AuthenticationPopup").GetComponent<AuthenticatationPopupController>().panel.activeSelf);
		Register("cat@example.com", "secret1");
		Assert.Equal(0, Engine.ExceptionCount);
		Assert.EndsWith("account has been created", Shown());
		JsonObject profile = Profile(dir, "cat@example.com");
		string[] types = profile["entities"].AsArray().Select(e => (string)e["entityType"]).ToArray();
		// Subset lets the profile hold more entity types than these five.
		Assert.Subset(new HashSet<string>(types), new HashSet<string> { "levels", "characters", "stuff", "playerKeys", "multipleABTests" });
		Assert.Equal("2100", (string)profile["attributes"]["currentVersion"]);
		// The launch count reaches the cloud statistics under launch_cnt, the same key
		// PrefsKeysMain stores it under.
		Assert.Equal(1, (int)profile["statistics"]["launch_cnt"]);
	}

	[Fact]
	public void SavedEmailSignsInAtTheNextStart()
	{
		Seeded(cloudLogin);
		Game.Start(SignedIn);
		Register("cat@example.com", "secret1");
		Game.Restart(SignedIn);
		Assert.True(BrainCloudConnect.Instance.IsEmailAuthenticated());
		Assert.Equal("cat@example.com", PhotonNetwork.player.name);
	}

	[Fact]
	public void ProgressReachesTheCloudAndComesBackOnLoginElsewhere()
	{
		string dir = Seeded(cloudLogin);
		Game.Start(SignedIn);
		Register("cat@example.com", "secret1");
		PrefsKeysMain.setGold(700);
		CloudPrefsManager.Instance.tryToUpdateAllData();
		Engine.Run(1);
		JsonNode keys = Profile(dir, "cat@example.com")["entities"].AsArray().Single(e => (string)e["entityType"] == "playerKeys");
		// The gold set locally shows up in the playerKeys entity after the update and one engine
		// step.
		Assert.Equal(700, (int)keys["data"]["gold"]);

		// Attributes saved before the A/B test keys existed.
		JsonObject cloud = Cloud(dir);
		JsonObject attributes = Profile(cloud, "cat@example.com")["attributes"].AsObject();
		foreach (string key in attributes.Select(a => a.Key).Where(k => k.StartsWith("abtest")).ToList())
		{
			attributes.Remove(key);
		}
		// missionsInitialized is stored as the string True, and the login must turn it into the
		// missions flag checked below.
		attributes["missionsInitialized"] = "True";
		// A second fresh folder gets the edited copy of the cloud. Gold reads the default 100
		// there until the login brings back 700.
		string other = Game.Fresh();
		Directory.CreateDirectory(other);
		File.WriteAllText(Path.Combine(other, "braincloud.json"), cloud.ToJsonString());
		Game.Start(SignedIn);
		Assert.Equal(100, PrefsKeysMain.getGold());
		Type("emailInput", "cat@example.com");
		Type("passwordInput", "secret1");
		Press("loginPressed");
		Assert.Equal(0, Engine.ExceptionCount);
		Assert.Equal(700, PrefsKeysMain.getGold());
		Assert.True(PrefsKeysCloudFlags.getUsedLogin());
		Assert.True(PrefsKeysMissions.getMissionsInitialized());
	}

	[Fact]
	public void DifficultyTestIsPickedSavedAppliedAndItsVariantOverridesAProperty()
	{
		Seeded("ABtest_IDS_android", "DIFFICULTY001", "ABtest_DIFFICULTY001_isActive", "1", "ABtest_DIFFICULTY001_isActiveForNew", "1",
			"ABtest_DIFFICULTY001_dimensionIndex", "1", "ABtest_DIFFICULTY001_variantNames", "hard",
			"InApp_2_Gems_android", "150", "hard_InApp_2_Gems_android", "222");
		Game.Start(SignedIn);
		Assert.Equal(0, Engine.ExceptionCount);
		Assert.Equal("hard", PrefsKeysBackend.getAbtestVariantName("DIFFICULTY001"));
		Assert.Equal(3000, Levels.Instance.levels[1].pointsOneStar);
		Assert.Equal(222, InAppValues.InApp_2_Gems);
	}

	[Fact]
	public void LogoutWipesPrefsButTheKeptValuesAndBootsAgain()
	{
		Seeded("ABtest_IDS_android", "DIFFICULTY001", "ABtest_DIFFICULTY001_isActive", "1", "ABtest_DIFFICULTY001_isActiveForNew", "1",
			"ABtest_DIFFICULTY001_dimensionIndex", "1", "ABtest_DIFFICULTY001_variantNames", "hard");
		Game.Start(SignedIn);
		PrefsKeysMain.setGold(700);
		GameObject.Find("AuthenticationPopup").SendMessage("logoutPressed");
		Engine.Run(1);
		// Logout first loads the logout handler scene, and five more steps later the game is back
		// in the main menu.
		Assert.Equal(SceneManager.logoutHandler, Application.loadedLevelName);
		Engine.Run(5);
		Assert.Equal(0, Engine.ExceptionCount);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		// Gold is back at its start value and the stored anonymous id is empty, yet the A/B
		// variant chosen before the logout is kept.
		Assert.Equal(100, PrefsKeysMain.getGold());
		Assert.Equal("", BrainCloudWrapper.GetInstance().GetStoredAnonymousId());
		Assert.Equal("hard", PrefsKeysBackend.getAbtestVariantName("DIFFICULTY001"));
	}

	// The rules the jobs rest on.

	[Fact]
	public void CredentialsAreCheckedBeforeAnythingIsSent()
	{
		string dir = Seeded(cloudLogin);
		Game.Start(SignedIn);
		Register("not-an-email", "secret1");
		// A malformed email and then a five-character password are each rejected in turn.
		// Afterwards no profile in the file has an email, so neither attempt reached the cloud.
		Assert.Equal("email address is incorrect", Shown());
		Register("cat@example.com", "12345");
		Assert.Equal("password should be at least 6 characters long", Shown());
		Assert.DoesNotContain(Cloud(dir)["profiles"].AsObject(), p => p.Value["email"] != null);
	}

	[Fact]
	public void ErrorCodesBecomeTheirOutcomes()
	{
		Seeded(cloudLogin);
		Game.Start(SignedIn);
		Register("cat@example.com", "secret1");
		// After registering, four outcomes follow in order: a wrong password, an unknown email at
		// login, a reset for that unknown email, and a reset for the registered one.
		Type("passwordInput", "wrongpass");
		Press("loginPressed");
		Assert.Equal("password incorrect", Shown());
		Type("emailInput", "dog@example.com");
		Press("loginPressed");
		Assert.Equal("given email address has not been registered", Shown());
		Press("resetPasswordPressed");
		Assert.Equal("account does not exist", Shown());
		Type("emailInput", "cat@example.com");
		Press("resetPasswordPressed");
		Assert.Equal("Check your email for new password", Shown());
	}

	[Fact]
	public void VariantIsPickedByWeightAndOnlyTestsOpenToNewUsersStart()
	{
		Game.Fresh();
		// With weights 0 and 1, the pick can only be b.
		Assert.Equal("b", ABTestSettings.pickVariant(new List<ABVariant> { new ABVariant("a", 0), new ABVariant("b", 1) }));
		// The two tests differ in id, third argument and last flag. Only OPEN, whose last flag is
		// true, becomes active.
		ABTestSettings.applyMultipleABTests(new List<ABTest> { new ABTest("OPEN", "b", 1, true, true), new ABTest("CLOSED", "b", 2, true, false) });
		Assert.Equal(new[] { "OPEN" }, ABTestSettings.activeTests.Select(t => t.id));
	}

	[Fact]
	public void AdThresholdsMissingFromThePropertiesKeepTheirOwnDefaults()
	{
		Seeded("ads_threshold_start_first_inter_IOS", "9");
		Game.Start(SignedIn);
		// Only the first iOS threshold is seeded. The two Android thresholds keep their defaults
		// of 5 and 120.
		Assert.Equal(9f, AdSettings.threshold_start_first_inter_IOS);
		Assert.Equal(5f, AdSettings.threshold_start_next_inter_android);
		Assert.Equal(120f, AdSettings.threshold_normal_inter_android);
	}
}
