using UnityEngine;
using System;

/// <summary>
/// The special-offer button of a menu. It checks every CONDITION_CHECK_REPEAT_RATE seconds whether
/// the offer may be shown, and opens the offer through InfoFeedback when pressed.
/// </summary>
public class SpecialOfferButton : MonoBehaviour {

	static SpecialOfferButton instance;

	/// <summary>
	/// The button of the current scene, or null in a scene without one.
	/// </summary>
	public static SpecialOfferButton Instance {
		get {
			return instance;
		}
	}

	public GameObject button;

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

	void Start()
	{
		show(false);
		InvokeRepeating("checkConditions", 0f, FirstInappOfferConfig.CONDITION_CHECK_REPEAT_RATE);
	}

	/// <summary>
	/// The button stays away while the offer itself is open.
	/// </summary>
	void checkConditions()
	{
		show(InfoFeedback.Instance != null && InfoFeedback.Instance.canShowSpecialOfferButton() && !InfoFeedback.Instance.isSpecialOfferVisible());
	}

	/// <summary>
	/// The first time the button shows starts the offer's clock, which getDayPassed and the offer
	/// reports count from.
	/// </summary>
	public void show(bool show)
	{
		if(show && PrefsKeysMain.getFirstSpecialOfferTime(0) == 0) {
			PrefsKeysMain.setFirstSpecialOfferTime(DateTime.Now.Ticks);
		}

		NGUITools.SetActive(button, show);
	}

	public void buttonPressed()
	{
		InfoFeedback.Instance.specialOfferButtonPressed();
	}
}
