using UnityEngine;
using System.Collections;

/// <summary>
/// The missions panel and its HUD button. Each row shows one active mission slot; a claim runs the
/// reward animation and then MissionController.claimMission. Waits use real time, because the game
/// is frozen (timeScale near 0) while the panel is open.
/// </summary>
public class MissionGUIController : MonoBehaviour {

	public enum missionSoundType {
		missionFinished,
		rewardCollected
	}

	/// <summary>
	/// Seconds a row stays hidden while a claimed mission is replaced by the next one.
	/// </summary>
	const float SWITCH_MISSION_TIME = 0.5f;

	/// <summary>
	/// Seconds a full progress bar takes to fill from the progress seen last time.
	/// </summary>
	const float PROGRESS_ANIMATION_TIME = 1f;

	[System.Serializable]
	public class MissionRow {
		public GameObject root;
		public UILabel descriptionLabel;
		public UILabel levelLabel;
		public UILabel progressLabel;
		public UISlider progressBar;
		public UILabel rewardLabel;
		public GameObject completedMark;
		public UISprite claimButtonSprite;

		[System.NonSerialized] public MissionEntryObject entry;
		[System.NonSerialized] public float targetProgress;
	}

	static MissionGUIController instance;

	/// <summary>
	/// Does not create an instance; this returns null while no missions GUI has been spawned.
	/// </summary>
	public static MissionGUIController Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType(typeof(MissionGUIController)) as MissionGUIController;
			}
			return instance;
		}
	}

	public MissionRow[] missions;

	public MissionHUDController hud;

	public GameObject panel;
	public Collider closeCollider;

	public UILabel missionsCompletedLabel;
	public UILabel goldLabel;
	public UILabel gemsLabel;

	/// <summary>
	/// Moves the reward, with its "+N" label, from the claimed row to the gems counter.
	/// </summary>
	public TweenPosition rewardTween;
	public UILabel rewardLabel;

	bool buttonVisible;
	bool badgeVisible;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if(instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// Bars only move up, at real-time speed; a lower target is taken at once.
	/// </summary>
	void Update()
	{
		float step = Time.unscaledDeltaTime / PROGRESS_ANIMATION_TIME;

		for(int i = 0; i < missions.Length; i++) {
			UISlider bar = missions[i].progressBar;
			float target = missions[i].targetProgress;

			if(bar.value < target) {
				bar.value = Mathf.Clamp(bar.value + step, 0f, target);
			} else {
				bar.value = target;
			}
		}
	}

	public void showPanel(bool show)
	{
		NGUITools.SetActive(panel, show);

		if(show) {
			// Opening the panel is seeing the completed missions, so the badge goes.
			showMissionCompletedBadge(false);
			setMenuResources(PrefsKeysMain.getGold(), PrefsKeysMain.getGems());
		}
	}

	/// <summary>
	/// A null entry leaves the row empty. The panel has a fixed number of rows; a slot past the last
	/// row is not shown.
	/// </summary>
	public void setMission(int index, MissionEntryObject entry)
	{
		if(index >= missions.Length)
			return;

		MissionRow row = missions[index];
		row.entry = entry;

		if(entry == null) {
			row.descriptionLabel.text = Localization.Get("no more missions");
			NGUITools.SetActive(row.levelLabel.gameObject, false);
			NGUITools.SetActive(row.progressLabel.gameObject, false);
			NGUITools.SetActive(row.progressBar.gameObject, false);
			NGUITools.SetActive(row.rewardLabel.gameObject, false);
			NGUITools.SetActive(row.completedMark, false);
			NGUITools.SetActive(row.claimButtonSprite.gameObject, false);
			row.targetProgress = 0f;
			return;
		}

		row.descriptionLabel.text = entry.description;

		// The level's name stands where the description had its <LEVEL_NAME> tag.
		bool namesLevel = entry.levelParams.type != PrefsKeys.LevelType.None;
		NGUITools.SetActive(row.levelLabel.gameObject, namesLevel);
		if(namesLevel) {
			row.levelLabel.text = Levels.Instance.getLevelData(entry.levelParams).displayName;
		}

		NGUITools.SetActive(row.progressLabel.gameObject, true);
		NGUITools.SetActive(row.progressBar.gameObject, true);
		NGUITools.SetActive(row.rewardLabel.gameObject, true);

		row.progressLabel.text = entry.progress + "/" + entry.total;
		row.rewardLabel.text = entry.reward.ToString();

		bool completed = entry.progress >= entry.total;
		NGUITools.SetActive(row.completedMark, completed);
		NGUITools.SetActive(row.claimButtonSprite.gameObject, completed && !entry.claimed);

		// The bar starts where the player saw it last and fills up to the current progress.
		row.progressBar.value = progressFraction(entry.lastSeenProgress, entry.total);
		row.targetProgress = progressFraction(entry.progress, entry.total);

		if(completed && entry.lastSeenProgress < entry.total && panel.activeSelf) {
			playSound(missionSoundType.missionFinished);
		}
	}

	float progressFraction(int progress, int total)
	{
		if(total <= 0)
			return 1f;

		return Mathf.Clamp((float)progress / total, 0f, 1f);
	}

	/// <summary>
	/// Replaces a claimed mission in view: the row hides, then comes back with the new entry.
	/// </summary>
	public void switchMission(int index, MissionEntryObject entry)
	{
		StartCoroutine(switchMissionRow(index, entry));
	}

	IEnumerator switchMissionRow(int index, MissionEntryObject entry)
	{
		NGUITools.SetActive(missions[index].root, false);

		float time = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < time + SWITCH_MISSION_TIME) {
			yield return null;
		}

		setMission(index, entry);
		NGUITools.SetActive(missions[index].root, true);
	}

	/// <summary>
	/// The claim button goes at once so the same mission cannot be claimed twice during the
	/// animation.
	/// </summary>
	public void missionClaimPressed(int index)
	{
		MissionRow row = missions[index];

		row.entry.claimed = true;
		NGUITools.SetActive(row.claimButtonSprite.gameObject, false);
	}

	public void showRewardAnimation(int index)
	{
		StartCoroutine(rewardAnimation(index));
	}

	/// <summary>
	/// Both ends of the flight are taken in the reward's parent space. The claim itself is made when
	/// the reward reaches the counter.
	/// </summary>
	IEnumerator rewardAnimation(int index)
	{
		GameObject reward = rewardTween.gameObject;
		Vector3 parentPosition = StaticHelpers.getObjectRealPosition(reward.transform.parent);

		rewardLabel.text = "+" + missions[index].entry.reward;

		rewardTween.from = StaticHelpers.getObjectRealPosition(missions[index].claimButtonSprite.transform) - parentPosition;
		rewardTween.to = StaticHelpers.getObjectRealPosition(gemsLabel.transform) - parentPosition;
		rewardTween.ResetToBeginning();
		NGUITools.SetActive(reward, true);
		rewardTween.PlayForward();

		float time = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < time + rewardTween.delay + rewardTween.duration) {
			yield return null;
		}

		NGUITools.SetActive(reward, false);
		playSound(missionSoundType.rewardCollected);

		MissionController.Instance.claimMission(index);
	}

	public void setMenuResources(int gold, int gems)
	{
		goldLabel.text = gold.ToString();
		gemsLabel.text = gems.ToString();
	}

	public void setMissionsCompleted(int count)
	{
		missionsCompletedLabel.text = Localization.Get("missions completed") + ": " + count;
	}

	/// <summary>
	/// MissionController hears missionButtonShown once the button is on screen: when its animation
	/// ends, or at once when it was already there.
	/// </summary>
	public void showMissionButton(bool show)
	{
		if(show && buttonVisible) {
			MissionController.Instance.missionButtonShown();
			return;
		}

		buttonVisible = show;
		hud.showMissionButton(show, gameObject, "missionButtonAnimated");

		// The number is shown again by MissionController when the button comes back.
		if(!show) {
			hud.showMissionNotificationNumber(false);
		}
	}

	/// <summary>
	/// Called by name when the button's animation ends.
	/// </summary>
	void missionButtonAnimated()
	{
		if(buttonVisible) {
			MissionController.Instance.missionButtonShown();
		}
	}

	public void showMissionCompletedBadge(bool show)
	{
		badgeVisible = show;
		hud.showMissionCompletedBadge(show, gameObject, "badgeAnimated");
	}

	/// <summary>
	/// Called by name when the badge's animation ends.
	/// </summary>
	void badgeAnimated()
	{
		if(!badgeVisible) {
			MissionController.Instance.missionBadgeHidden();
		}
	}

	public void showMissionNotificationNumber(bool show, int number)
	{
		hud.showMissionNotificationNumber(show, number);
	}

	/// <summary>
	/// The tutorial turns the close button off until the player has claimed a mission.
	/// </summary>
	public void enableCloseCollider(bool enable)
	{
		closeCollider.enabled = enable;
	}

	public Vector3 getClosePosition()
	{
		return StaticHelpers.getObjectRealPosition(closeCollider.transform);
	}

	public Vector3 getMissionButtonPosition()
	{
		return StaticHelpers.getObjectRealPosition(hud.missionButtonAnimation.transform);
	}

	public void playSound(missionSoundType type)
	{
		switch(type) {
		case missionSoundType.missionFinished:
			SoundManager.PlaySFX("mission_completed");
			break;
		case missionSoundType.rewardCollected:
			SoundManager.PlayCappedSFX(GAMESounds.gemSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position);
			break;
		}
	}

	#region buttons

	public void missionButtonPressed()
	{
		MissionController.Instance.showMissionPanel();
	}

	public void closePressed()
	{
		MissionController.Instance.hideMissionPanel();
	}

	public void claimPressed1()
	{
		MissionController.Instance.claimMissionPressed(0);
	}

	public void claimPressed2()
	{
		MissionController.Instance.claimMissionPressed(1);
	}

	public void claimPressed3()
	{
		MissionController.Instance.claimMissionPressed(2);
	}

	#endregion
}
