// Stand-in for the Unity engine's console: one line on standard output a message.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.Out.WriteLine(message);
		}

		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			System.Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			System.Console.Out.WriteLine("Error: " + message);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(System.Exception exception)
		{
			// Unlike Unity's, this also counts each exception, as reported by
			// Engine.ExceptionCount.
			Engine.exceptionCount++;
			System.Console.Out.WriteLine("Exception: " + exception);
		}
	}
}
