/*
 * Holds the wearable item catalogues (hats, collars, shoes and glasses) in a singleton that
 * survives scene loads. It keeps each item's stored parameters in step with PrefsKeys by category
 * and index. Loading reads every item, sets its visibility from the category's list of indices
 * hidden by default and from its unlocked flag, and writes the result straight back. It then marks
 * everything unlocked and saves again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StuffData 
{
	public string displayName;
	public Object Prefab;
	public Transform[] CenterPoint;
	public Vector3 Rotation;

	public int gold;
	
	public int gems;
	
	[SerializeField] public StuffParams prefsParams = null;
}

public class StuffSingleton : MonoBehaviour
{
	/// <summary>
	/// Public and settable, so code that assigns it directly skips the lookup in Instance.
	/// </summary>
	public static StuffSingleton instance;
	public List<StuffData> hats;
	public List<StuffData> collars;
	public List<StuffData> shoes;
	public List<StuffData> glasses;
	
	public bool SAVE = false;
	
	/// <summary>
	/// Indices checked by loadDataFromPrefs. An item listed here is saved as visible only when its
	/// stored params say it is unlocked.
	/// </summary>
	public int[] HATS_notVissibleByDefault;
	public int[] COLLARS_notVissibleByDefault;
	public int[] SHOES_notVissibleByDefault;
	public int[] GLASSES_notVissibleByDefault;
	
	public static StuffSingleton Instance
	{
		get 
		{
			// Same lookup as MainCharacters.Instance, using an object named StuffSingleton.
			if (instance == null)
			{
				GameObject stuff = GameObject.Find("StuffSingleton");				
				
				
				
				if (stuff!= null)
				{
					DontDestroyOnLoad(stuff);
					StuffSingleton sing = stuff.GetComponent<StuffSingleton>();
					if ( sing != null)
					{
						instance = sing;
					}
					else
					{
						instance = stuff.AddComponent<StuffSingleton>();
					}				
				}
				else
				{
					stuff = new GameObject("StuffSingleton");
					DontDestroyOnLoad(stuff);
					instance = stuff.AddComponent<StuffSingleton>();
				}
				
			}
			

			return instance;
		}
	}
	
	public void loadStuffFromPrefs(int number, List<StuffData> stuff, PrefsKeys.StuffType stuffType, bool vissibleByDefault = true)
	{
		// -1 returns with no log. Only indices at or past Count are logged as errors.
		if (number == -1) // this object does not exist..
			return;
		
		if ( number >= stuff.Count)
		{
			Debug.LogError("Stuff.loadHatFromPrefs : index is out of range");
			return;
		}
				
		stuff[number].prefsParams = PrefsKeys.getStuffParams(stuffType, number);
		
		// For example, a hat listed in HATS_notVissibleByDefault whose stored unlocked flag is
		// false is saved as hidden, and once unlocked it is saved as visible. Both branches save,
		// so every load rewrites the stored visibility.
		if ( vissibleByDefault || stuff[number].prefsParams.unlocked )
		{
			stuff[number].prefsParams.visible = true;
			PrefsKeys.saveStuff(stuff[number].prefsParams);
		}
		else
		{
			stuff[number].prefsParams.visible = false;
			PrefsKeys.saveStuff(stuff[number].prefsParams);
		}
	}
	
	public void loadDataFromPrefs()
	{
		int number = hats.Count;
		
		for (int i = 0; i < number; i++)
		{
			if ( Extensions.Contains(HATS_notVissibleByDefault, i) )
				loadStuffFromPrefs(i, hats, PrefsKeys.StuffType.Hat, false);
			else
				loadStuffFromPrefs(i, hats, PrefsKeys.StuffType.Hat, true);
		}
				
		number = collars.Count;
		
		for (int i = 0; i < number; i++)
		{
			if ( Extensions.Contains(COLLARS_notVissibleByDefault, i) )
				loadStuffFromPrefs(i, collars, PrefsKeys.StuffType.Collar, false);
			else
				loadStuffFromPrefs(i, collars, PrefsKeys.StuffType.Collar, true);
		}		
				
		number = shoes.Count;
		
		for (int i = 0; i < number; i++)
		{
			if ( Extensions.Contains(SHOES_notVissibleByDefault, i) )
				loadStuffFromPrefs(i, shoes, PrefsKeys.StuffType.Shoes, false);
			else
				loadStuffFromPrefs(i, shoes, PrefsKeys.StuffType.Shoes, true);
		}		
				
		number = glasses.Count;
		
		for (int i = 0; i < number; i++)
		{
			if ( Extensions.Contains(GLASSES_notVissibleByDefault, i) )
				loadStuffFromPrefs(i, glasses, PrefsKeys.StuffType.Glasses, false);
			else
				loadStuffFromPrefs(i, glasses, PrefsKeys.StuffType.Glasses, true);
		}
		
		// UnlockAll runs after visibility has been set, so items hidden above stay hidden in the
		// save even though they become unlocked.
		UnlockAll ();
	}
	
	public void saveStuffPrefs(int number, PrefsKeys.StuffType stuffType)
	{
		// Other StuffType values, such as Character, match no branch and save nothing.
		if ( stuffType == PrefsKeys.StuffType.Hat)
		{
			// An out-of-range index logs an error and nothing is saved for that item.
			if ( number >= hats.Count)
			{
				Debug.LogError("Hats.loadHatFromPrefs : index is out of range");
				return;
			}

			PrefsKeys.saveStuff( hats[number].prefsParams );
		}
		else if ( stuffType == PrefsKeys.StuffType.Collar)
		{
			if ( number >= collars.Count)
			{
				Debug.LogError("Collars.loadHatFromPrefs : index is out of range");
				return;
			}

			PrefsKeys.saveStuff( collars[number].prefsParams );
		}
		else if ( stuffType == PrefsKeys.StuffType.Glasses)
		{
			if ( number >= glasses.Count)
			{
				Debug.LogError("Glasses.loadHatFromPrefs : index is out of range");
				return;
			}

			PrefsKeys.saveStuff( glasses[number].prefsParams );
		}
		else if ( stuffType == PrefsKeys.StuffType.Shoes)
		{
			if ( number >= shoes.Count)
			{
				Debug.LogError("Shoes.loadHatFromPrefs : index is out of range");
				return;
			}

			PrefsKeys.saveStuff( shoes[number].prefsParams );
		}
	}
	
	public void saveAllStuff()
	{
		int count = 0;
		count = hats.Count;   
		for(int i = 0; i < count; i++)
			saveStuffPrefs(i, PrefsKeys.StuffType.Hat);

		count = collars.Count;   
		for(int i = 0; i < count; i++)
			saveStuffPrefs(i, PrefsKeys.StuffType.Collar);		
		
		count = shoes.Count;   
		for(int i = 0; i < count; i++)
			saveStuffPrefs(i, PrefsKeys.StuffType.Shoes);

		count = glasses.Count;   
		for(int i = 0; i < count; i++)
			saveStuffPrefs(i, PrefsKeys.StuffType.Glasses);		
	}
	
	public void UnlockAll()
	{
		foreach(StuffData hat in hats)
		{
			hat.prefsParams.unlocked = true;		
		}
		
		foreach(StuffData hat in collars)
		{
			hat.prefsParams.unlocked = true;		
		}
		
		foreach(StuffData hat in shoes)
		{
			hat.prefsParams.unlocked = true;		
		}
		
		foreach(StuffData hat in glasses)
		{
			hat.prefsParams.unlocked = true;		
		}
		
		// Writes every item in every category, not only those whose flags changed.
		saveAllStuff();
	}
}
