// The typed commands: what a button, the clock, the physics engine, the keyboard and the phone do to the running game.
using System.Globalization;
using UnityEngine;

public static class Commands
{
	/// <summary>Runs one command line; false when it is quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		switch (words[0])
		{
			case "send":
				if (words.Length < 3)
				{
					break;
				}
				string[] rest = words[2].Split(new[] { ' ' }, 2);
				GameObject target = find(words[1]);
				if (target != null)
				{
					target.SendMessage(rest[0], rest.Length > 1 ? parse(rest[1]) : null);
				}
				return true;
			case "wait":
				float seconds;
				if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					Engine.Run(seconds);
					return true;
				}
				break;
			case "trigger":
				if (words.Length < 3)
				{
					break;
				}
				GameObject obj = find(words[1]);
				GameObject other = find(words[2]);
				if (obj != null && other != null)
				{
					obj.SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
				}
				return true;
			case "key":
				float value = 1f;
				if (words.Length == 3 && !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				{
					break;
				}
				Input.Hold(words[1], value);
				Engine.Frame();
				return true;
			case "type":
				if (words.Length < 3)
				{
					break;
				}
				GameObject field = find(words[1]);
				if (field != null)
				{
					field.GetComponent<UIInput>().value = words[2];
				}
				return true;
			case "pause":
			case "resume":
				Engine.SendToAll("OnApplicationPause", words[0] == "pause");
				return true;
			case "quit":
				return false;
		}
		Debug.LogError("Unknown command: " + line);
		return true;
	}

	static GameObject find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Debug.LogError("No object " + name);
		}
		return go;
	}

	/// <summary>An argument as an int, float or bool when it reads as one, else as a string.</summary>
	static object parse(string text)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
		{
			return i;
		}
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
		{
			return f;
		}
		if (bool.TryParse(text, out b))
		{
			return b;
		}
		return text;
	}
}
