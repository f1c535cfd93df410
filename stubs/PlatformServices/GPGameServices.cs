// Stand-in for the game's Google Play game services sign-in wrapper: there is no Google Play here, so init is only logged.
using UnityEngine;

public class GPGameServices : MonoBehaviour
{
	static GPGameServices instance;

	public static GPGameServices Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("GPGameServices");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GPGameServices>();
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	public void init()
	{
		Debug.Log("[gpgs] init");
	}
}
