/*
 * Shows and hides a panel by playing slide, fade and scale tweens on this GameObject while
 * switching its first child (GUI) active or inactive. Awake adds the tween components each enabled
 * effect needs, hides the child, and can start a show at once. Both Animate overloads route to
 * positionTween, alphaTween and scaleTween. One overload uses inspector timing and its own finish
 * callbacks (shakeAnimation after a show, disableNotify after a hide); the other passes a
 * caller-given receiver and method name to every tween. isVissible turns a repeated request for
 * the current state into a no-op, and addDelegate attaches the shake to a single tween when there
 * is no slide.
 */
using UnityEngine;

public class PanelAnimationInfo : MonoBehaviour {

	/// <summary>
	/// When set, Awake calls Animate(true) once setup is done, so the panel shows as soon as it
	/// loads.
	/// </summary>
	public bool startWithAnimation;
	public bool Fade;
	public bool ScaleAnimation;
	/// <summary>
	/// Edge the panel enters from; when it is not none and SlideTo is none, Awake copies it into
	/// SlideTo.
	/// </summary>
	public SlideAnimation SlideFrom = SlideAnimation.none;
	public SlideAnimation SlideTo = SlideAnimation.none;
	/// <summary>
	/// When set, a hide tween's finish callback is disableNotify, which deactivates the child;
	/// slide panels also start with the child inactive.
	/// </summary>
	public bool disableWhenOfScreen = true;
	public float SlideDuration = 1.0f;
	public float FadeDuration = 1.0f;
	public float ScaleDuration = 1.0f;
	/// <summary>
	/// Start delay for show tweens only: every hide path in the first Animate overload resets delay
	/// to 0, and forceFastShow leaves delay at whatever it was last set to.
	/// </summary>
	public float AnimationDelay = 0.0f;

	public bool useShakeAnimation;
	/// <summary>
	/// Clips used by shakeAnimation: shakeScale when there is no slide, otherwise the clip that
	/// matches SlideFrom.
	/// </summary>
	public animationList animations;
	/// <summary>
	/// First child of this transform; it is activated for a show and deactivated after a hide,
	/// while the tweens move, fade and scale this object itself.
	/// </summary>
	GameObject GUI;
	TweenPosition tweenPosition;
	TweenAlpha tweenAlpha;
	TweenScale tweenScale;
	/// <summary>
	/// State last requested through Animate; it starts false, so a first Animate(false) does
	/// nothing.
	/// </summary>
	bool isVissible;
	/// <summary>
	/// Built once in Awake and handed to a tween's finish list by addDelegate.
	/// </summary>
	EventDelegate shakeDelegate;

	/// <summary>
	/// Offscreen offsets in local units used as slide start or end points; the shown position is
	/// Vector3.zero.
	/// </summary>
	const float HIDE_LEFT = -2000f;
	const float HIDE_RIGHT = 2000f;
	const float HIDE_TOP = 2000f;
	const float HIDE_DOWN = -2000f;

	/// <summary>
	/// Used only by enableCollider, which needs the array and its entries to be non-null.
	/// </summary>
	public Collider[] colliderList;

	public bool useAnimationSound;
	/// <summary>
	/// Read only in the first Animate overload: there the sound plays on show when this is set and
	/// shake is off; with shake on, shakeAnimation plays it instead.
	/// </summary>
	public bool playSoundOnlyOnShow = true;
	public string soundOnAnimationStart;

	/// <summary>
	/// Chained only by the first Animate overload, with the same show and forceFastShow values;
	/// entries must be non-null.
	/// </summary>
	public PanelAnimationInfo[] additionalAnimationsToRun;

	UIWidget widget;
	Transform _transform;
	
	/// <summary>
	/// GetChild(0) means the panel needs at least one child before Awake runs.
	/// </summary>
	void Awake()
	{
		_transform = GetComponent<Transform>();
		shakeDelegate = new EventDelegate(this,"shakeAnimation");
		GUI = _transform.GetChild(0).gameObject;
		
		if (SlideFrom != SlideAnimation.none)
		{
			if (tweenPosition == null)
			{
				tweenPosition = gameObject.AddComponent<TweenPosition>();
			}
			// Placeholder ends; positionTween overwrites both before each play.
			tweenPosition.from = Vector3.one * -1000f;
			tweenPosition.to = Vector3.one * -1000f;
			
			// A panel that only names an entry side leaves through the same side.
			if (SlideTo == SlideAnimation.none)
			{
				SlideTo = SlideFrom;
			}
			
			if (disableWhenOfScreen)
			{
				NGUITools.SetActive(GUI, false);
			}
		}
		
		if (Fade)
		{
			// Without a UIPanel, a UIWidget is found or added and set to alpha 0, so the fade
			// starts from invisible.
			if (GetComponent<UIPanel>() == null)
			{
				widget = GetComponent<UIWidget>();
				if (widget == null)
				{
					gameObject.AddComponent<UIWidget>().alpha = 0f;
				}
				else
				{
					widget.alpha = 0f;
				}
			}
			// Fade and scale panels start with the child inactive whatever disableWhenOfScreen
			// says.
			NGUITools.SetActive(GUI, false);
			if (tweenAlpha == null)
			{
				tweenAlpha = gameObject.AddComponent<TweenAlpha>();
			}
		}
		
		if (ScaleAnimation)
		{
			NGUITools.SetActive(GUI, false);
			if (tweenScale == null)
			{
				tweenScale = gameObject.AddComponent<TweenScale>();
			}
		}
		
		if (startWithAnimation)
		{
			Animate(true);
		}
	}
	
	/// <summary>
	/// Runs each enabled effect with inspector durations, or 0.01 s each when forceFastShow is set.
	/// </summary>
	public void Animate (bool show, bool forceFastShow = false)
	{
		if (show == isVissible)
		{
			return;
		}
		
		if (_transform == null)
		{
			_transform = GetComponent<Transform>();
		}
		isVissible = show;
		
		if (SlideFrom != SlideAnimation.none)
		{
			positionTween(show, forceFastShow);
		}

		if (Fade)
		{
			alphaTween(show, forceFastShow);
		}
		
		if (ScaleAnimation)
		{
			scaleTween(show, forceFastShow);
		}
		
		// A panel with no effect configured is switched to fading only after this call's effect
		// checks, so the fade first runs on the next call.
		if (!Fade && !ScaleAnimation && SlideFrom == SlideAnimation.none)
		{
			Fade = true;
		}

		if (additionalAnimationsToRun != null)
		{
			for(int i = 0; i < additionalAnimationsToRun.Length; i++)
			{
				additionalAnimationsToRun[i].Animate(show, forceFastShow);
			}
		}

		// Sound plays here only on show, only without shake, and only when playSoundOnlyOnShow is
		// set.
		if (!useShakeAnimation && useAnimationSound && playSoundOnlyOnShow)
		{
			if(show) SoundManager.PlaySFX(soundOnAnimationStart, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
		}
	}
	
	/// <summary>
	/// Gives the finish callback to the caller: every tween that runs calls useThisMethod on
	/// notifyThis, so with several effects on, the method is called once per tween. No sound,
	/// chaining or built-in shake or disable callbacks are set here.
	/// </summary>
	public void Animate(bool show, GameObject notifyThis, string useThisMethod)
	{
		if (show == isVissible)
		{
			return;
		}
		
		isVissible = show;
		
		if (SlideFrom != SlideAnimation.none)
		{
			positionTween(show, notifyThis, useThisMethod);
		}
		else if (_transform != null)
		{
			_transform.localPosition = Vector3.zero;
		}
		else
		{
			_transform = GetComponent<Transform>();
		}

		// Unlike the other overload, this fallback comes before the fade check, so a panel with no
		// effect fades in this same call.
		if (!Fade && !ScaleAnimation && SlideFrom == SlideAnimation.none)
		{
			Fade = true;
		}

		if (Fade)
		{
			alphaTween(show, notifyThis, useThisMethod);
		}
		
		if (ScaleAnimation)
		{
			scaleTween(show, notifyThis, useThisMethod);
		}
	}
	
	/// <summary>
	/// Slides between an edge offset and zero on the shared TweenPosition; it is reset first so
	/// every call replays from the start with the new ends.
	/// </summary>
	void positionTween(bool show, bool forceFastShow = false)
	{
		if (tweenPosition == null)
		{
			tweenPosition = gameObject.AddComponent<TweenPosition>();
		}
		
		tweenPosition.ResetToBeginning();

		if (forceFastShow)
		{
			tweenPosition.duration = 0.01f;
		}
		else
		{
			tweenPosition.duration = SlideDuration;
			tweenPosition.delay = AnimationDelay;
		}

		if (show)
		{
			// Recovers GUI if it was lost, logging a warning instead of throwing when the
			// transform is missing.
			if (GUI == null)
			{
				if (_transform != null)
				{
					if (_transform.GetChild(0) != null)
					{
						GUI = _transform.GetChild(0).gameObject;
					}
					else
					{
						Debug.LogWarning("PanelAnimationInfo, this._transform.GetChild(0) == null");
					}
				}
				else
				{
					Debug.LogWarning("PanelAnimationInfo, this._transform == null");
				}
			}
			
			NGUITools.SetActive(GUI, true);
			// Show moves from the SlideFrom edge to zero; for example, left goes from (-2000,0,0)
			// to (0,0,0).
			tweenPosition.to = Vector3.zero;
			
			switch (SlideFrom)
			{
			case SlideAnimation.top:
				tweenPosition.from = new Vector3(0, HIDE_TOP, 0);
				break;
			case SlideAnimation.down:
				tweenPosition.from = new Vector3(0, HIDE_DOWN, 0);
				break;
			case SlideAnimation.left:
				tweenPosition.from = new Vector3(HIDE_LEFT, 0, 0);
				break;
			case SlideAnimation.right:
				tweenPosition.from = new Vector3(HIDE_RIGHT, 0, 0);
				break;
			}
			
			// The shake starts when the slide ends; clearing the receiver otherwise keeps the
			// disableNotify callback left by an earlier hide from firing after a show.
			if (useShakeAnimation)
			{
				tweenPosition.eventReceiver = gameObject;
				tweenPosition.callWhenFinished = "shakeAnimation";
			}
			else
			{
				tweenPosition.eventReceiver = null;
				tweenPosition.callWhenFinished = string.Empty;
			}
		}
		else
		{
			// Hide moves from zero to the SlideTo edge and starts without delay.
			tweenPosition.from = Vector3.zero;
			tweenPosition.delay = 0.0f;
			
			switch (SlideTo)
			{
			case SlideAnimation.top:
				tweenPosition.to = new Vector3(0, HIDE_TOP, 0);
				break;
			case SlideAnimation.down:
				tweenPosition.to = new Vector3(0, HIDE_DOWN, 0);
				break;
			case SlideAnimation.left:
				tweenPosition.to = new Vector3(HIDE_LEFT, 0, 0);
				break;
			case SlideAnimation.right:
				tweenPosition.to = new Vector3(HIDE_RIGHT, 0, 0);
				break;
			}
			
			// When this is not set, the receiver and method from the previous call are left in
			// place.
			if (disableWhenOfScreen)
			{
				tweenPosition.eventReceiver = gameObject;
				tweenPosition.callWhenFinished = "disableNotify";
			}
		}
		
		// addDelegate returns at once for slide panels, so only callWhenFinished above drives the
		// shake.
		addDelegate();

		tweenPosition.PlayForward();
	}
	
	/// <summary>
	/// Same ends as the other overload, but the caller's receiver is used in both directions, and
	/// delay is left as last set.
	/// </summary>
	void positionTween(bool show, GameObject notifyThis, string useThisMethod)
	{
		if (tweenPosition == null)
		{
			tweenPosition = gameObject.AddComponent<TweenPosition>();
		}
		
		tweenPosition.ResetToBeginning();
		tweenPosition.duration = SlideDuration;
		
		if (show)
		{
			if (GUI == null)
			{
				GUI = _transform.GetChild(0).gameObject;
			}
			NGUITools.SetActive(GUI, true);
			tweenPosition.to = Vector3.zero;
			
			switch (SlideFrom)
			{
			case SlideAnimation.top:
				tweenPosition.from = new Vector3(0, HIDE_TOP, 0);
				break;
			case SlideAnimation.down:
				tweenPosition.from = new Vector3(0, HIDE_DOWN, 0);
				break;
			case SlideAnimation.left:
				tweenPosition.from = new Vector3(HIDE_LEFT, 0, 0);
				break;
			case SlideAnimation.right:
				tweenPosition.from = new Vector3(HIDE_RIGHT, 0, 0);
				break;
			}
			tweenPosition.eventReceiver = notifyThis;
			tweenPosition.callWhenFinished = useThisMethod;
		}
		else
		{
			tweenPosition.from = Vector3.zero;
			
			switch (SlideTo)
			{
			case SlideAnimation.top:
				tweenPosition.to = new Vector3(0, HIDE_TOP, 0);
				break;
			case SlideAnimation.down:
				tweenPosition.to = new Vector3(0, HIDE_DOWN, 0);
				break;
			case SlideAnimation.left:
				tweenPosition.to = new Vector3(HIDE_LEFT, 0, 0);
				break;
			case SlideAnimation.right:
				tweenPosition.to = new Vector3(HIDE_RIGHT, 0, 0);
				break;
			}
			tweenPosition.eventReceiver = notifyThis;
			tweenPosition.callWhenFinished = useThisMethod;
		}
		
		addDelegate();

		tweenPosition.PlayForward();
	}
	
	/// <summary>
	/// Fades 0→1 on show and 1→0 on hide; the child is activated in both directions so the fade out
	/// stays visible until disableNotify runs.
	/// </summary>
	void alphaTween(bool show, bool forceFastShow = false)
	{
		if (tweenAlpha == null)
		{
			tweenAlpha = gameObject.AddComponent<TweenAlpha>();
		}
		
		tweenAlpha.ResetToBeginning();

		if (forceFastShow)
		{
			tweenAlpha.duration = 0.01f;
		}
		else
		{
			tweenAlpha.duration = FadeDuration;
			tweenAlpha.delay = AnimationDelay;
		}

		if (GUI == null)
		{
			GUI = _transform.GetChild(0).gameObject;
		}
		NGUITools.SetActive(GUI, true);

		if (show)
		{
			// Makes the cached widget transparent at once, before the tween's first update.
			if (widget != null)
			{
				widget.alpha = 0.0f;
			}
			tweenAlpha.from = 0.0f;
			tweenAlpha.to = 1.0f;
			// The shake follows the fade only when there is no slide; with a slide, the slide's
			// own callback starts it.
			if (useShakeAnimation && SlideFrom == SlideAnimation.none)
			{
				tweenAlpha.eventReceiver = gameObject;
				tweenAlpha.callWhenFinished = "shakeAnimation";
			}
			else
			{
				tweenAlpha.eventReceiver = null;
				tweenAlpha.callWhenFinished = string.Empty;
			}
		}
		else
		{
			tweenAlpha.from = 1.0f;
			tweenAlpha.to = 0.0f;
			// Hides start immediately, ignoring AnimationDelay.
			tweenAlpha.delay = 0.0f;
			
			if (disableWhenOfScreen)
			{
				tweenAlpha.eventReceiver = gameObject;
				tweenAlpha.callWhenFinished = "disableNotify";
			}
		}
		
		addDelegate();

		tweenAlpha.PlayForward();
	}
	
	/// <summary>
	/// Fade with the caller's callback; this overload applies AnimationDelay in both directions.
	/// </summary>
	void alphaTween(bool show, GameObject notifyThis, string useThisMethod)
	{
		if (tweenAlpha == null)
		{
			tweenAlpha = gameObject.AddComponent<TweenAlpha>();
		}
		
		tweenAlpha.ResetToBeginning();
		tweenAlpha.duration = FadeDuration;
		tweenAlpha.delay = AnimationDelay;
		
		if (GUI == null)
		{
			GUI = _transform.GetChild(0).gameObject;
		}
		NGUITools.SetActive(GUI, true);
		
		if (show)
		{
			if (widget != null)
			{
				widget.alpha = 0.0f;
			}
			tweenAlpha.from = 0.0f;
			tweenAlpha.to = 1.0f;
			tweenAlpha.eventReceiver = notifyThis;
			tweenAlpha.callWhenFinished = useThisMethod;
		}
		else
		{
			tweenAlpha.from = 1.0f;
			tweenAlpha.to = 0.0f;
			tweenAlpha.eventReceiver = notifyThis;
			tweenAlpha.callWhenFinished = useThisMethod;
		}
		
		addDelegate();

		tweenAlpha.PlayForward();
	}
	
	/// <summary>
	/// Scales 0→1 on show and 1→0 on hide, activating the child in both cases.
	/// </summary>
	void scaleTween(bool show, bool forceFastShow = false)
	{
		if (tweenScale == null)
		{
			tweenScale = gameObject.AddComponent<TweenScale>();
		}
		
		tweenScale.ResetToBeginning();

		if (forceFastShow)
		{
			tweenScale.duration = 0.01f;
		}
		else
		{
			tweenScale.duration = ScaleDuration;
			tweenScale.delay = AnimationDelay;
		}

		if (GUI == null)
		{
			GUI = _transform.GetChild(0).gameObject;
		}
		NGUITools.SetActive(GUI, true);
		
		if (show)
		{
			tweenScale.from = Vector3.zero;
			tweenScale.to = Vector3.one;
			
			if (useShakeAnimation && SlideFrom == SlideAnimation.none)
			{
				tweenScale.eventReceiver = gameObject;
				tweenScale.callWhenFinished = "shakeAnimation";
			}
			else
			{
				tweenScale.eventReceiver = null;
				tweenScale.callWhenFinished = string.Empty;
			}
			
			// tweenScale sits on this object, so the panel is collapsed at once instead of
			// appearing at full size during the delay.
			tweenScale.transform.localScale = Vector3.zero;
		}
		else
		{
			tweenScale.from = Vector3.one;
			tweenScale.to = Vector3.zero;
			tweenScale.delay = 0.0f;
			// A hide always takes 0.1 s, overriding both ScaleDuration and the 0.01 s set for
			// forceFastShow above.
			tweenScale.duration = 0.1f;
			
			if (disableWhenOfScreen)
			{
				tweenScale.eventReceiver = gameObject;
				tweenScale.callWhenFinished = "disableNotify";
			}
			
			tweenScale.transform.localScale = Vector3.one;
		}
		
		addDelegate();

		tweenScale.PlayForward();
	}
	
	/// <summary>
	/// Scale with the caller's callback in both directions; delay is left as last set.
	/// </summary>
	void scaleTween(bool show, GameObject notifyThis, string useThisMethod)
	{
		if (tweenScale == null)
		{
			tweenScale = gameObject.AddComponent<TweenScale>();
		}
		
		tweenScale.ResetToBeginning();
		tweenScale.duration = FadeDuration;
		
		if (GUI == null)
		{
			GUI = _transform.GetChild(0).gameObject;
		}
		NGUITools.SetActive(GUI, true);
		
		if (show)
		{
			tweenScale.from = Vector3.zero;
			tweenScale.to = Vector3.one;
			tweenScale.eventReceiver = notifyThis;
			tweenScale.callWhenFinished = useThisMethod;
		}
		else
		{
			tweenScale.from = Vector3.one;
			tweenScale.to = Vector3.zero;
			tweenScale.eventReceiver = notifyThis;
			tweenScale.callWhenFinished = useThisMethod;
		}
		
		addDelegate();

		tweenScale.PlayForward();
	}

	/// <summary>
	/// Public because tweens call it by name through eventReceiver after a hide finishes.
	/// </summary>
	public void disableNotify()
	{
		NGUITools.SetActive(GUI, false);
	}

	/// <summary>
	/// Reached by name or through shakeDelegate when a show tween finishes. It finds or adds a
	/// legacy Animation on the child, registers the clip chosen by SlideFrom under the name
	/// "shake", and plays it.
	/// </summary>
	public void shakeAnimation()
	{
		if (!useShakeAnimation)
		{
			return;
		}
		
		if (GUI == null)
		{
			if (_transform == null)
			{
				_transform = GetComponent<Transform>();
			}
			
			if (_transform.GetChild(0) != null)
			{
				GUI = _transform.GetChild(0).gameObject;
			}
			else
			{
				return;
			}
		}
		
		Animation shakeAnimation;
		if (GUI.GetComponent<Animation>())
		{
			shakeAnimation = GUI.GetComponent<Animation>();
		}
		else
		{
			shakeAnimation = GUI.AddComponent<Animation>();
		}
		
		if (SlideFrom == SlideAnimation.none)
		{
			shakeAnimation.AddClip(animations.shakeScale, "shake");
		}
		else
		{
			switch (SlideFrom)
			{
			case SlideAnimation.top:
				shakeAnimation.AddClip(animations.shakeTop, "shake");
				break;
			case SlideAnimation.down:
				shakeAnimation.AddClip(animations.shakeDown, "shake");
				break;
			case SlideAnimation.left:
				shakeAnimation.AddClip(animations.shakeLeft, "shake");
				break;
			case SlideAnimation.right:
				shakeAnimation.AddClip(animations.shakeRight, "shake");
				break;
			}
		}

		shakeAnimation.clip = shakeAnimation.GetClip("shake");
		shakeAnimation.playAutomatically = false;
		// Dividing by timeScale keeps the shake at real-time speed; for example, timeScale 0.5
		// gives speed 2.
		shakeAnimation["shake"].speed = 1.0f/Time.timeScale;

		shakeAnimation.Play("shake");

		// Sound plays only while the panel is meant to be visible.
		if(useAnimationSound && isVissible)
		{
			SoundManager.PlaySFX(soundOnAnimationStart, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
		}
	}

	/// <summary>
	/// Plays a clip the caller supplies on the child, using the same real-time speed rule; GUI must
	/// already be set, which Awake does.
	/// </summary>
	public void playShakeAnimationOnce(UnityEngine.AnimationClip shakeAnimation)
	{
		Animation animationPlayer;
		
		if (GUI.GetComponent<Animation>())
		{
			animationPlayer = GUI.GetComponent<Animation>();
		}
		else
		{
			animationPlayer = GUI.AddComponent<Animation>();
		}

		animationPlayer.playAutomatically = false;

		animationPlayer.AddClip(shakeAnimation, "shake");
		animationPlayer.clip = animationPlayer.GetClip("shake");
		
		animationPlayer["shake"].speed = 1.0f/Time.timeScale;
		animationPlayer.Play("shake");
	}

	/// <summary>
	/// Sets enabled on each entry of colliderList to the same value.
	/// </summary>
	public void enableCollider(bool enable)
	{
		int number = colliderList.Length;
		for (int i = 0; i < number; ++i)
		{
			colliderList[i].enabled = enable;
		}
	}

	
	/// <summary>
	/// Only one tween gets the shake delegate, checked in order alpha, position, scale. That way
	/// the shake runs once even when several effects finish. With a slide none gets it, since the
	/// slide's finish callback starts the shake.
	/// </summary>
	void addDelegate()
	{
		if (SlideFrom != SlideAnimation.none)
		{
			return;
		}
		// The delegate is attached even when useShakeAnimation is off; shakeAnimation then returns
		// at once.
		if (tweenAlpha != null)
		{
			tweenAlpha.SetOnFinished(shakeDelegate);
		}
		else if (tweenPosition != null)
		{
			tweenPosition.SetOnFinished(shakeDelegate);
		}
		else if (tweenScale != null)
		{
			tweenScale.SetOnFinished(shakeDelegate);
		}
	}
}
