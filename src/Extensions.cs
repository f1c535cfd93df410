using UnityEngine;

/// <summary>
/// Small helpers on plain arrays.
/// </summary>
public static class Extensions {

	public static bool Contains(int[] array, int value)
	{
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == value)
			{
				return true;
			}
		}
		return false;
	}
}
