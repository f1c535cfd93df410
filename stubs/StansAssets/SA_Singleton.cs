// Stand-in for Stan's Assets' SA_Singleton<T>: one lazily created T per type.
public static class SA_Singleton<T> where T : class, new()
{
	private static T _instance;

	// The only T the game asks for (AndroidNotificationManager) is a plain class here, so a plain instance will do.
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}
}
