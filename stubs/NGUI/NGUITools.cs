// Stand-in for NGUI's NGUITools helpers: only SetActive, which switches the object on or off.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}
}
