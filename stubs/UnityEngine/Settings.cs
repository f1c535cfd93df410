// Stand-in for Unity's QualitySettings, SystemInfo and Caching: the device reports a fixed Android phone; the quality level is kept; the bundle cache is always ready.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index)
		{
			level = index;
		}
	}

	public static class SystemInfo
	{
		// The shape Unity gives on Android ("... / API-NN (...)").
		public static string operatingSystem
		{
			get { return "Android OS 5.0 / API-21 (headless stand-in)"; }
		}
	}

	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}

		// Nothing is cached (bundles are read afresh each time), so there is nothing to clear.
		public static bool CleanCache()
		{
			return true;
		}
	}
}
