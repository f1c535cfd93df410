/*
 * Shows one tip at a time in a popup, with either a single OK button or a yes/no pair, and can
 * close itself after a delay. showTip and showTimeChallengeTip pack each request into a tipData
 * and hand it to the switchToNewTip coroutine. If a tip is already visible, the coroutine animates
 * it out for TIP_SWITCH_DURATION seconds of real time, then applies the new text and animates it
 * in. While a time-challenge tip is up, showTip calls are ignored until hideTip clears the flag.
 */
using Prime31;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class TipPopup : MonoBehaviour {

	public tipGUI guiElements;

	private float autoFadeDuration;
	private bool closeWithOk;
	private string text;
	private bool timeChallenge;
	private	PopupCallbackManager.popupCallbackMethod callbackMethod;
	private	object[] args;	

	private bool isVisible;	
	private	const float TIP_SWITCH_DURATION = 1f;

	[System.Serializable]
	public class tipGUI {
		public UILabel tipText;
		public PanelAnimationInfo backgroundAnimation;
		public PanelAnimationInfo okAnimation;
		public PanelAnimationInfo noAnimation;
		public PanelAnimationInfo yesAnimation;
		public UITexture timeChallengeSymbol;
	}

	void Start() {
		timeChallenge = false;
		autoFadeDuration = 0;
		closeWithOk = true;
		text = string.Empty;		
		isVisible = false;		
	}

	private void setTip(bool closeWithOk, string text, float autoFadeDuration = 0, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {
		this.text = text;
		this.autoFadeDuration = autoFadeDuration;
		this.closeWithOk = closeWithOk;

		guiElements.tipText.text = text;

		this.callbackMethod = callbackMethod;
		this.args = args;

		isVisible = true;

		// The symbol follows the timeChallenge field, which showTimeChallengeTip sets and hideTip
		// clears, not the value carried in tipData.
		if(timeChallenge) {
			guiElements.timeChallengeSymbol.enabled = true;
		} else {
			guiElements.timeChallengeSymbol.enabled = false;
		}
	}

	public void showTip(bool closeWithOk, string text, float autoFadeDuration = 0, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {
		if(timeChallenge) {
			return;
		}

		// Stops any auto-hide still pending from an earlier tip, so that it cannot close this new
		// one.
		StopCoroutine("autoHide");
		
		if(autoFadeDuration > 0) {
			// The switch can take TIP_SWITCH_DURATION before the new tip appears, so that time is
			// added to the delay. For example, with autoFadeDuration 3 the tip hides 4 seconds
			// after the call, which leaves about 3 seconds on screen when an older tip had to fade
			// out first.
			StartCoroutine("autoHide", autoFadeDuration + TIP_SWITCH_DURATION);
		}
		StartCoroutine(switchToNewTip(new tipData(
			autoFadeDuration : autoFadeDuration,
			closeWithOk : closeWithOk,
			text : text,
			timeChallenge : false,
			callbackMethod : callbackMethod,
			args : args
			)));		
	}

	public void showTimeChallengeTip(bool closeWithOk, string text, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {
		StopCoroutine("autoHide");
		
		timeChallenge = true;
	
		StartCoroutine(switchToNewTip(new tipData(
			autoFadeDuration : 0f,
			closeWithOk : closeWithOk,
			text : text,
			timeChallenge : true,
			callbackMethod : callbackMethod,
			args : args
			)));			
	}

	public void hideTip() {
		timeChallenge = false;

		animateShow(false);

		isVisible = false;	
	}

	private IEnumerator switchToNewTip(tipData tip) {
		if(isVisible) {
			animateShow(false);

			float startTime = Time.realtimeSinceStartup;
			
			// The wait uses realtimeSinceStartup, so it runs at the same speed even if
			// Time.timeScale is changed or zero.
			while(Time.realtimeSinceStartup < startTime + TIP_SWITCH_DURATION) {
				yield return null;	
			}
		}
		
		setTip(
		closeWithOk : tip.CloseWithOk,
		text : tip.Text,
		autoFadeDuration : tip.AutoFadeDuration,
		callbackMethod : tip.CallbackMethod,
		args : tip.Args);
		
		animateShow(true);
	}

	private void animateShow(bool show) {
		if(show) SoundManager.PlayCappedSFX("tip", "gameGUISounds", SoundManager.GetVolumeSFX(), SoundManager.GetPitchSFX());

		// An OK tip shows only the OK button, and a yes/no tip shows yes and no. The unused
		// buttons are always animated out, and the background follows show.
		if(this.closeWithOk) {
			guiElements.okAnimation.Animate(show);
			guiElements.noAnimation.Animate(false);
			guiElements.yesAnimation.Animate(false);
		} else {
			guiElements.okAnimation.Animate(false);
			guiElements.noAnimation.Animate(show);
			guiElements.yesAnimation.Animate(show);
		}
		guiElements.backgroundAnimation.Animate(show);
	}
	
	private IEnumerator autoHide(float _autoFadeDuration) {
		float startTime = Time.realtimeSinceStartup;
		
		while(Time.realtimeSinceStartup < startTime + _autoFadeDuration) {
			yield return null;	
		}

		hideTip();
	}

	public void tipYesPressed() {
		this.hideTip();
		// hideTip runs first, so isVisible is already false and timeChallenge is cleared when the
		// callback gets the stored args.
		if(this.callbackMethod != null) {
			this.callbackMethod(this.args);
		}
	}

	public void tipNoPressed() {
		this.hideTip();
	}

	/// <summary>
	/// A read-only snapshot of one tip request, so the coroutine uses the values given at call time
	/// even though the popup's own fields change while it waits.
	/// </summary>
	public class tipData
	{
		private float autoFadeDuration;
		private bool closeWithOk;
		private string text;
		private bool timeChallenge;
		private	PopupCallbackManager.popupCallbackMethod callbackMethod;
		private	object[] args;

		public tipData(float autoFadeDuration, bool closeWithOk, string text, bool timeChallenge, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args)
		{
			this.autoFadeDuration = autoFadeDuration;
			this.closeWithOk = closeWithOk;
			this.text = text;
			this.timeChallenge = timeChallenge;
			this.callbackMethod = callbackMethod;
			this.args = args;
		}

		public float AutoFadeDuration
		{
			get { return autoFadeDuration; }
		}

		public bool CloseWithOk
		{
			get { return closeWithOk; }
		}

		public string Text
		{
			get { return text; }
		}
		
		public bool TimeChallenge
		{
			get { return timeChallenge; }
		}

		public PopupCallbackManager.popupCallbackMethod CallbackMethod
		{
			get { return callbackMethod; }
		}

		public object[] Args
		{
			get { return args; }
		}	
	}
}
