// Stand-in for the Everyplay SDK: no recording; each call is one log line "[analytics] NAME {fields}".
using System;
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	public static void SetMetadata(string key, object value)
	{
		Debug.Log(FormattableString.Invariant($"[analytics] SetMetadata {{key={key}, value={value}}}"));
	}
}
