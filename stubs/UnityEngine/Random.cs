// Stand-in for Unity's UnityEngine.Random: pseudo-random numbers from a fixed seed, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random(12345);

		/// <summary>Starts the numbers again from the seed, as a new start of the player does.</summary>
		internal static void Reset()
		{
			generator = new System.Random(12345);
		}

		// 0..1
		public static float value
		{
			get { return (float)generator.NextDouble(); }
		}

		// min..max, both ends possible.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min..max-1; min when max is not above min.
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return generator.Next(min, max);
		}
	}
}
