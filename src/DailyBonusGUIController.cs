/*
 * Drives the daily bonus popup: showDay opens the panel, fills each day's reward label from
 * DailyBonusController and animates the days up to the current one. Collect plays a gold or gem
 * sound and starts hidePopup, which ticks the current day, waits two real-time seconds, collects
 * the reward through DailyBonusController and closes the panel. The day given to showDay is kept
 * for both later steps.
 */
using UnityEngine;
using System.Collections;

public class DailyBonusGUIController : MonoBehaviour {


	public PanelAnimationInfo dailyBonusPanel;
	public PanelAnimationInfo[] daysAnimation;
	public PanelAnimationInfo[] dayTicksAnimation;
	public PanelAnimationInfo collectButton;
	public UILabel[] dayRewardValue;
	public UILabel title;
	public UILabel info;
	public UILabel[] dayNumber;
	public UILabel buttonLabel;

	/// <summary>
	/// Captured in Awake before any graying, so updateRewardValues can restore the original colors.
	/// </summary>
	private Color[] defaultColors;

	private int day;

	void Awake() {
		defaultColors = new Color[ dayRewardValue.Length ];
		for ( int i = 0; i < dayRewardValue.Length; i++) {
			defaultColors[i] = dayRewardValue[i].color;
		}

		localizeLabels();
	}

	public void showDay( int day ) {
		this.day = day;
		dailyBonusPanel.Animate( true );
		collectButton.Animate( true );
		updateRewardValues( day );
		// For day 3, days 1 to 3 animate in and ticks show on days 1 and 2; the current day's tick
		// waits for hidePopup.
		for ( int i = 0; i < day; i++ ) {
			if ( i < daysAnimation.Length ) {
				daysAnimation[i].Animate( true );
				if ( i < day - 1  ) {
					dayTicksAnimation[i].Animate( true );
				}
			}
		}
	}

	public void Collect() {
		//play sound based on what player collected
		if ( day < 5 ) {
			SoundManager.PlayCappedSFX( GAMESounds.goldSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position );
		} else {
			SoundManager.PlayCappedSFX( GAMESounds.gemSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position );
		}
		collectButton.Animate( false );

		StartCoroutine( "hidePopup", 2.0f );
	}

	public IEnumerator hidePopup(float time) {
		float start = Time.realtimeSinceStartup;
		
		if ( day > 0 && day <= dayTicksAnimation.Length ) {
		//start ticks animation for current day
			dayTicksAnimation[day - 1].Animate( true );
		}
		
		// Waiting on realtimeSinceStartup keeps the delay unaffected by Time.timeScale.
		while( Time.realtimeSinceStartup < start + time ) {
			yield return null;
		}


		//collect daily bonus
		DailyBonusController.collectReward();
		//hide everything
		for ( int i = 0; i < daysAnimation.Length; i++ ) {
			daysAnimation[i].Animate( false, false );
			dayTicksAnimation[i].Animate( false, false );
		}
		dailyBonusPanel.Animate( false );
	}

	private void updateRewardValues( int day ) {
		for ( int i = 0; i < dayRewardValue.Length; i++) {
			dayRewardValue[i].text = "+" + DailyBonusController.getRewardForDailyBonus(i + 1).value.ToString();
			if ( i + 1 > day ) {
				//make label gray
				float val = (dayRewardValue[i].color.r + dayRewardValue[i].color.g + dayRewardValue[i].color.b) / 3.0f;
				dayRewardValue[i].color = new Color( val, val, val );
			} else {
				dayRewardValue[i].color = defaultColors[i];
			}
		}
	}

	private void localizeLabels() {
		for ( int i = 0; i < dayNumber.Length; i++) {
			dayNumber[i].text = Localization.Get("day") + " " + (i + 1);
		}

		title.text = Localization.Get("daily reward") + "!";
		info.text = Localization.Get("come back tommorow for another reward") + "!";
		buttonLabel.text = Localization.Get("collect") + "!";
	}

}
