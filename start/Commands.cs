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
				if (obj != null && other != null && (obj.collider == null || obj.collider.enabled))
				{
					obj.SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
				}
				return true;
			case "key":
				float value = 1f;
				if (words.Length > 1 && words[1].StartsWith("\""))
				{
					// A name with a space, such as "Axis 1", goes in quotes.
					string quoted = line.Trim().Substring(3).Trim();
					int end = quoted.IndexOf('"', 1);
					if (end < 0)
					{
						break;
					}
					string after = quoted.Substring(end + 1).Trim();
					words = after == "" ? new[] { "key", quoted.Substring(1, end - 1) } : new[] { "key", quoted.Substring(1, end - 1), after };
				}
				if (words.Length == 3 && !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				{
					break;
				}
				Input.Hold(words[1], value);
				Engine.Frame();
				return true;
			case "touch":
				if (touch(line.Trim().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)))
				{
					return true;
				}
				break;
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

	/// <summary>The touch screen's part: raises EasyTouch's gesture events (or moves the on-screen joystick) at X Y, then runs that frame.</summary>
	static bool touch(string[] words)
	{
		if (words.Length < 4)
		{
			return false;
		}
		float[] numbers = new float[words.Length - 2];
		for (int i = 2; i < words.Length; i++)
		{
			if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 2]))
			{
				return false;
			}
		}
		Vector2 at = new Vector2(numbers[0], numbers[1]);
		Gesture gesture = new Gesture { position = at, startPosition = at };
		switch (words[1])
		{
			case "tap":
			case "doubletap":
				// A finger down and up, then the tap EasyTouch makes of it.
				EasyTouch.Raise("On_TouchStart", gesture);
				EasyTouch.Raise("On_TouchUp", gesture);
				EasyTouch.Raise(words[1] == "tap" ? "On_SimpleTap" : "On_DoubleTap", gesture);
				break;
			case "swipe":
				if (numbers.Length != 4)
				{
					return false;
				}
				// The finger goes down, moves by DX DY over one frame, and lifts: touch and swipe events alike.
				EasyTouch.Raise("On_TouchStart", gesture);
				EasyTouch.Raise("On_SwipeStart", gesture);
				Engine.Frame();
				gesture = new Gesture { position = new Vector2(at.x + numbers[2], at.y + numbers[3]), startPosition = at, deltaPosition = new Vector2(numbers[2], numbers[3]) };
				EasyTouch.Raise("On_TouchDown", gesture);
				EasyTouch.Raise("On_Swipe", gesture);
				Engine.Frame();
				EasyTouch.Raise("On_TouchUp", gesture);
				EasyTouch.Raise("On_SwipeEnd", gesture);
				break;
			case "joystick":
				EasyJoystick joystick = Object.FindObjectOfType<EasyJoystick>();
				if (joystick == null || !joystick.enabled || joystick.receiverGameObject == null)
				{
					// A hidden joystick takes no touch.
					Debug.LogWarning("No joystick on screen");
					return true;
				}
				MovingJoystick move = new MovingJoystick { joystickValue = at };
				joystick.receiverGameObject.SendMessage("On_JoystickMoveStart", move);
				joystick.receiverGameObject.SendMessage("On_JoystickMove", move);
				Engine.Frame();
				joystick.receiverGameObject.SendMessage("On_JoystickMoveEnd", new MovingJoystick());
				break;
			default:
				return false;
		}
		Engine.Frame();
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
