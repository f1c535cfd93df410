// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenScale, TweenColor): values move linearly on unscaled time and the finish callbacks fire.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// Unscaled seconds since the last ResetToBeginning (or since the tween was added); delay counts in it.
	float elapsed;

	protected abstract void Apply(float factor);

	public void SetOnFinished(EventDelegate del)
	{
		onFinished.Clear();
		onFinished.Add(del);
	}

	public void ResetToBeginning()
	{
		elapsed = 0f;
		Apply(0f);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	// Runs while the game is paused (timeScale 0), as NGUI tweens do.
	protected void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < delay)
		{
			return;
		}
		float factor = duration > 0f ? (elapsed - delay) / duration : 1f;
		if (factor < 1f)
		{
			Apply(factor);
			return;
		}
		Apply(1f);
		enabled = false;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished);
		}
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Apply(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
		{
			rect.alpha = from * (1f - factor) + to * factor;
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Apply(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = from * (1f - factor) + to * factor;
		}
	}
}
