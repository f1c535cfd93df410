/*
 * When a level is already active at Awake, calls actualLoadSelectedLevel after a 3-second
 * scaled-time delay.
 */
using UnityEngine;

public class testLoading : MonoBehaviour
{
	private void Awake()
	{
		if (Levels.Instance.isLevelActive)
		{
			base.Invoke("loadSelectedLevel", 3f);
		}
	}

	private void loadSelectedLevel()
	{
		Levels.Instance.actualLoadSelectedLevel();
	}
}
