/*
 * Describes each playable character: prefab, look, price, movement and attack stats, and scale
 * factors. MainCharacters keeps the list in a singleton that survives scene loads, and loads and
 * saves each character's stored parameters through PrefsKeys by list index.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CharacterData 
{
	public string displayName;
	public Object characterPrefab;
	public Material material;
	public int gold;
	public int gems;
	public WalkingStatsSerializable stats;
	public AttackPlayerStatsSerial attackStats;
	
	/// <summary>
	/// Null until loadCharacterFromPrefs fills it from PrefsKeys. UnlockAll and the save methods
	/// use it directly.
	/// </summary>
	[SerializeField] public StuffParams prefsParams = null;
	
	public float mass;
	public float cameraDistance;
	public float lookatHeight; 
	public float scale = 1;
	public float hatScale = 1;
	public float collarScale = 1;
	public float glassesScale = 1;
	public float shoesScale = 1;
	
	
	public int Gold { 
			get { return gold; }
			// These setters clamp to the CharacterClampedData limits, so setting a value above
			// maxGold stores maxGold itself. Assigning the public fields directly skips the clamp.
			set { if (value > CharacterClampedData.maxGold) gold = CharacterClampedData.maxGold;
				   else if (value < CharacterClampedData.minGold) gold = CharacterClampedData.minGold;
				   else gold = value; 
				}
	}
	public int Gems { 
			get { return gems; }
			set { if (value > CharacterClampedData.maxGems) gems = CharacterClampedData.maxGems;
				   else if (value < CharacterClampedData.minGems) gems = CharacterClampedData.minGems;
				   else gems = value; 
				}
	}	
	
	public float Mass {
			get { return mass; }
			set { if (value > CharacterClampedData.maxMass) mass = CharacterClampedData.maxMass;
				   else if (value < CharacterClampedData.minMass) mass = CharacterClampedData.minMass;
				   else mass = value;
				}
	}
}

public class MainCharacters : MonoBehaviour
{
	private static MainCharacters instance;
	public List<CharacterData> characters;
	
	public static MainCharacters Instance
	{
		get 
		{
			// Lazy lookup. It reuses an object named MainCharactersSingleton and adds the
			// component if it is missing, or creates that object if none exists. Either way the
			// object is kept across scene loads.
			if (instance == null)
			{
				GameObject stuff = GameObject.Find("MainCharactersSingleton");				
				
				
				
				if (stuff!= null)
				{
					DontDestroyOnLoad(stuff);
					MainCharacters sing = stuff.GetComponent<MainCharacters>();
					if ( sing != null)
					{
						instance = sing;
					}
					else
					{
						instance = stuff.AddComponent<MainCharacters>();
					}				
				}
				else
				{
					stuff = new GameObject("MainCharactersSingleton");
					DontDestroyOnLoad(stuff);
					instance = stuff.AddComponent<MainCharacters>();
				}
				
			}
			return instance;
		}
	}
	
	public void loadCharacterFromPrefs(int number)
	{
		// An index that is negative or at or past Count only logs an error and leaves the entry
		// unchanged.
		if ( number >= characters.Count || number < 0)
		{
			Debug.LogError("MainCharacters.loadCharacterFromPrefs : index is out of range");
			return;
		}
				
		characters[number].prefsParams = PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, number);
	}
	
	public void loadDataFromPrefs()
	{
		int number = characters.Count;
		
		for (int i = 0; i < number; i++)
		{
			loadCharacterFromPrefs(i);
		}
		
		// After loading, every character is marked unlocked and all of them are written back, so a
		// stored locked state does not survive a load.
		UnlockAll ();
	}
	
	public void saveCharacters()
	{
		int count = characters.Count;
		for(int i = 0; i < count; i++)
			saveCharacterPrefs(i);
	}
	
	public void saveCharacterPrefs(int number)
	{
		if ( number >= characters.Count || number < 0)
		{
			Debug.LogError("Character.saves : index is out of range");
			return;
		}
		
		PrefsKeys.saveStuff( characters[number].prefsParams );
	}	
	
	public void UnlockAll()
	{
		foreach(CharacterData character in characters)
		{
			character.prefsParams.unlocked = true;
		}
		
		saveCharacters();
	}
}
