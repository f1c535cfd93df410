using UnityEngine;

//set initial default values in prefs, if they're unset
public class PrefsInitializer : MonoBehaviour
{
	public MainPrefsInitializer mainPrefsInitializer;

	public void initializeAll()
	{
		if (mainPrefsInitializer != null)
		{
			mainPrefsInitializer.initializeAll();
		}

		// Main prefs come first, then character and level defaults, then stuff loading. The unlock
		// recheck runs last so that it reads initialized record and star keys.
		this.initializeCats();
		this.initializeLevels();

		this.initializeStuffAll();
        Levels.Instance.RecheckUnlockRequirements();
	}
	
	//initializeLevels
	public void initializeLevels()
	{
		int listSize = Levels.Instance.levels.Count;
		//no levels - something wrong
		if ( listSize < 1 )
		{
			return;
		}
		//math level like it shouldve been
		else
		{
			for (int i = 0; i < listSize; i++)
			{
				// Levels listed as unlockedByDefault start unlocked.
				PrefsKeys.initializeLevel(Levels.Instance.levels[i].levelParams, Levels.Instance.levels[i].unlockedByDefault);
			}
		}
	}

	//initializeCats
	public void initializeCats()
	{
		int listSize = MainCharacters.Instance.characters.Count;
		//no characters - something wrong
		if ( listSize == 0 )
		{
			return;
		}
		//math level like it shouldve been
		else
		{
			for (int i = 0; i < listSize; i++)
			{
				// Each character's prefsParams.number must equal its list position. At the first
				// mismatch this logs and stops, leaving later characters uninitialized.
				if (MainCharacters.Instance.characters[i].prefsParams.number != i)
				{
					Debug.LogError("PrefsInitializer.initiaizeCharacters() : cat number in prefs is different than position on the list");
					return;
				}
				PrefsKeys.initializeStuff(MainCharacters.Instance.characters[i].prefsParams);
			}
		}
	}

	public void initializeStuffAll()
	{
		StuffSingleton.Instance.loadDataFromPrefs();
	}
}
