/*
 * Ramps Time.timeScale to slow motion and back over real time: a freeze goes from 1 to 0.1 in 0.75
 * s and an unfreeze from 0.1 to 1 in 0.5 s. Both public methods restart the single coroutine named
 * "slowMo".
 */
using System.Collections;
using UnityEngine;

public class TimeController : MonoBehaviour
{
	private const float SLOW_MO_DURATION_FREEZE = 0.75f;

	private const float SLOW_MO_DURATION_UNFREEZE = 0.5f;

	private const float MIN_TIME_SCALE = 0.1f;

	private float startTime;

	public void slowMoFreezeTime()
	{
		base.StopCoroutine("slowMo");
		base.StartCoroutine("slowMo", true);
	}

	public void slowMoUnFreezeTime()
	{
		base.StopCoroutine("slowMo");
		base.StartCoroutine("slowMo", false);
	}

	private IEnumerator slowMo(bool FreezeTime)
	{
		float duration = SLOW_MO_DURATION_FREEZE;
		if (!FreezeTime)
		{
			duration = SLOW_MO_DURATION_UNFREEZE;
		}
		// Uses realtimeSinceStartup because the ramp changes timeScale, which would otherwise slow
		// down its own clock.
		this.startTime = Time.realtimeSinceStartup;
		// Starting a freeze or an unfreeze stops the running ramp, so only one coroutine uses
		// startTime and writes timeScale.
		while (Time.realtimeSinceStartup < this.startTime + duration)
		{
			if (FreezeTime)
			{
				// The ramp always starts from its fixed endpoint, not from the current scale. For
				// example, 0.375 s into a freeze, t = 0.5 and timeScale = 0.55.
				Time.timeScale = Mathf.Lerp(1f, MIN_TIME_SCALE, (Time.realtimeSinceStartup - this.startTime) / duration);
			}
			else
			{
				Time.timeScale = Mathf.Lerp(MIN_TIME_SCALE, 1f, (Time.realtimeSinceStartup - this.startTime) / duration);
			}
			yield return null;
		}
		// The loop exits before t reaches 1, so the final value is set exactly here.
		if (FreezeTime)
		{
			Time.timeScale = MIN_TIME_SCALE;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}
}
