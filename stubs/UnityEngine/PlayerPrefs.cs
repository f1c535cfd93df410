// Stand-in for the Unity engine's PlayerPrefs: typed values kept in memory and written to playerprefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		internal static void Forget()
		{
			values = null;
		}

		/// <summary>Reads the file on first use: {"ints": {...}, "floats": {...}, "strings": {...}}.</summary>
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
				{
					return values;
				}
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					JsonObject root = JsonNode.Parse(File.ReadAllText(FilePath)).AsObject();
					foreach (KeyValuePair<string, JsonNode> pair in Section(root, "ints"))
					{
						values[pair.Key] = pair.Value.GetValue<int>();
					}
					foreach (KeyValuePair<string, JsonNode> pair in Section(root, "floats"))
					{
						values[pair.Key] = pair.Value.GetValue<float>();
					}
					foreach (KeyValuePair<string, JsonNode> pair in Section(root, "strings"))
					{
						values[pair.Key] = pair.Value.GetValue<string>();
					}
				}
				return values;
			}
		}

		static JsonObject Section(JsonObject root, string name)
		{
			JsonNode node = root[name];
			return node == null ? new JsonObject() : node.AsObject();
		}

		public static void Save()
		{
			JsonObject ints = new JsonObject();
			JsonObject floats = new JsonObject();
			JsonObject strings = new JsonObject();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				if (pair.Value is int)
				{
					ints[pair.Key] = (int)pair.Value;
				}
				else if (pair.Value is float)
				{
					floats[pair.Key] = (float)pair.Value;
				}
				else
				{
					strings[pair.Key] = (string)pair.Value;
				}
			}
			JsonObject root = new JsonObject { ["ints"] = ints, ["floats"] = floats, ["strings"] = strings };
			File.WriteAllText(FilePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}
	}
}
