// The scene table's time challenge: what a level holds for it, added by the level builder.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The level's time challenge activator (`trigger TimeChallengeActivator Player`), armed by the level's GameflowController;
	/// the results popup (RecordPopup on the popups' `RecordPanel`, three stars) and the upgrade nudge (`TimeToUpgrade`, a
	/// picture per character).
	/// </summary>
	static void Challenge(GameflowController flow, PopupController popups)
	{
		GameObject activator = Pickup("TimeChallengeActivator");
		activator.tag = "timeChallengeActiuvator";
		flow.timeChallengeActivators = new[] { activator.AddComponent<TimeChallengeActivator>() };

		Transform panel = popups.transform.Find("RecordPanel");
		RecordPopup record = panel.gameObject.AddComponent<RecordPopup>();
		record.resources = panel.Find("GUI/Resources").gameObject;
		record.share = panel.Find("GUI/StaticElements/Background/BackgroundAnimation/GUI/Share").gameObject;
		record.shareWithFriends = panel.Find("GUI/StaticElements/Background/BackgroundAnimation/GUI/ShareWithFriends").gameObject;
		record.twitterButton = panel.Find("GUI/Buttons/AnimationTwitter").gameObject;
		record.facebookButton = panel.Find("GUI/Buttons/AnimationFacebook").gameObject;
		record.stars = new UISprite[3];
		record.newStarMarks = new GameObject[3];
		record.starThresholdLabels = new UILabel[3];
		record.starGemsLabels = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject star = Child(panel.gameObject, "Star" + (i + 1));
			record.stars[i] = star.AddComponent<UISprite>();
			record.newStarMarks[i] = Child(star, "New");
			record.starThresholdLabels[i] = Child(star, "Points").AddComponent<UILabel>();
			record.starGemsLabels[i] = Child(star, "Gems").AddComponent<UILabel>();
		}
		Widgets(record, panel);
		popups.recordPopup = record;

		TimeToUpgradeCharacter upgrade = Panel("TimeToUpgrade", popups.transform).gameObject.AddComponent<TimeToUpgradeCharacter>();
		Widgets(upgrade, upgrade.transform);
		upgrade.characterPictures = new GameObject[MainCharacters.Instance.characters.Count];
		for (int i = 0; i < upgrade.characterPictures.Length; i++)
		{
			upgrade.characterPictures[i] = Child(upgrade.gameObject, "Picture" + (i + 1));
		}
		popups.timeToUpgrade = upgrade;
	}
}
