// Stand-in for the Unity engine's Application: scene loading through the start's table, the data folder, and links logged.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool runInBackground;

		/// <summary>The folder named by the environment variable GAME_DATA_DIR, else ./playerdata.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = "playerdata";
				}
				dir = Path.GetFullPath(dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string loadedLevelName
		{
			get { return Engine.LoadedScene; }
		}

		/// <summary>The setting GAME_SYSTEM_LANGUAGE (a SystemLanguage name), English when unset, Unknown when it names none.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string name = Environment.GetEnvironmentVariable("GAME_SYSTEM_LANGUAGE");
				SystemLanguage language;
				if (string.IsNullOrEmpty(name))
				{
					return SystemLanguage.English;
				}
				return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
			}
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name, false, null);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.RequestLevel(name, true, operation);
			return operation;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}
}
