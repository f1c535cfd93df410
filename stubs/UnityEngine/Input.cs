// Stand-in for the Unity engine's input: no device; the start's typed commands hold an axis, button or key for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, float> held = new Dictionary<string, float>();

		/// <summary>Holds an axis at a value, or a button or key (by KeyCode name), for the next frame.</summary>
		public static void Hold(string name, float value)
		{
			held[name] = value;
		}

		internal static void EndFrame()
		{
			held.Clear();
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return held.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return held.ContainsKey(buttonName);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.ContainsKey(key.ToString());
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.ContainsKey(key.ToString());
		}
	}
}
