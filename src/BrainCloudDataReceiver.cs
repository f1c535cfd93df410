/*
 * Reads settings out of a parsed server response and returns typed values, falling back to the
 * caller's default when a key is missing or does not parse. Every getter first walks the active
 * A/B tests in order and takes the first entry named variant + "_" + key, then falls back to the
 * plain key, and reads each entry through its "value" member. responseDictionary answers the
 * presence checks while responseJsonData supplies the values, so both must hold the same response
 * before any getter is called. The AndCache overloads also write the resolved value to
 * PrefsKeysBackend under a prefs key.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Globalization;

public class BrainCloudDataReceiver : MonoBehaviour 
{
	private const string cacheTag = "cache";

	/// <summary>
	/// Holds the parsed response and is indexed as responseJsonData[key]["value"], so each setting
	/// is expected to be an object with a "value" member.
	/// </summary>
	protected JsonData responseJsonData;
	/// <summary>
	/// Used only for key-presence tests; when it is null every lookup misses and each getter
	/// returns its default.
	/// </summary>
	protected System.Collections.IDictionary responseDictionary;
	
	/// <summary>
	/// Returns the raw text without parsing, so nothing can fail to convert; with no active test
	/// and no matching key the passed default comes back as is.
	/// </summary>
	public string getPropertyIfKeyExists(string key, string valueToReplace)
	{
		bool hasChangedValueByTest = false;

		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				// Example: with active variants "A" then "B" and key "speed", "A_speed" is tried
				// before "B_speed"; the first hit ends the loop, so later tests never override it.
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					valueToReplace = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}

		// The plain key is consulted only when no variant entry matched, so a variant value always
		// takes priority.
		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				valueToReplace = responseJsonData[key]["value"].ToString();
			}
		}

		return valueToReplace;
	}

	public int getPropertyIfKeyExists(string key, int valueToReplace)
	{
		// Stays empty when nothing matches, which makes the TryParse below fail and return the
		// default.
		string newValue = string.Empty;
		bool hasChangedValueByTest = false;

		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					newValue = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}

		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				newValue = responseJsonData[key]["value"].ToString();
			}
		}

		int newIntValue = valueToReplace;
		// Parses with the current culture's integer rules: "42" gives 42, while "3.5" or "abc"
		// fail and the default is returned.
		if (int.TryParse(newValue, out newIntValue))
		{			
			return newIntValue;
		}

		return valueToReplace;
	}

	public float getPropertyIfKeyExists(string key, float valueToReplace)
	{
		string newValue = string.Empty;
		bool hasChangedValueByTest = false;

		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					newValue = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}

		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				newValue = responseJsonData[key]["value"].ToString();
			}
		}

		float newFloatValue = valueToReplace;
		// Invariant culture with thousands separators allowed: "1,234.5" gives 1234.5 whatever the
		// device locale, and "1.5" is never read as a comma-decimal value.
		if (float.TryParse(newValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out newFloatValue))
		{			
			return newFloatValue;
		}

		return valueToReplace;
	}
			
	public bool getPropertyIfKeyExists(string key, bool valueToReplace)
	{
		string newValue = string.Empty;
		bool hasChangedValueByTest = false;

		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					newValue = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}

		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				newValue = responseJsonData[key]["value"].ToString();
			}
		}
		
		int boolInt = valueToReplace ? 1 : 0;

		// Booleans are stored as integers: "1" yields true, any other integer such as "0" or "2"
		// yields false, and non-numeric text like "true" falls back to the default.
		if (int.TryParse(newValue, out boolInt))
		{
			return boolInt == 1 ? true : false;
		}
		
		return valueToReplace;
	}

	/// <summary>
	/// Same lookup as the string getter; prefsKey names the prefs entry that is written and can
	/// differ from the response key.
	/// </summary>
	public string getPropertyIfKeyExistsAndCache(string prefsKey, string key, string valueToReplace)
	{
		bool hasChangedValueByTest = false;
		
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					valueToReplace = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}
		
		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				valueToReplace = responseJsonData[key]["value"].ToString();
				// Only a value taken from the plain key is written to the prefs store; a variant
				// value is returned without being stored.
				PrefsKeysBackend.setBackendKeyString(prefsKey, valueToReplace, true);
			}
		}
		
		return valueToReplace;
	}

	public int getPropertyIfKeyExistsAndCache(string prefsKey, string key, int valueToReplace)
	{
		// Logs the incoming default for this one prefs key only and does not affect the result.
		if (prefsKey == "BASE_GEMS_REWARD")
		{
			Debug.Log("VALUE : " + valueToReplace);
		}


		string newValue = string.Empty;
		bool hasChangedValueByTest = false;
		
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					newValue = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}
		
		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				newValue = responseJsonData[key]["value"].ToString();				
			}
		}
		
		int newIntValue = valueToReplace;
		if (int.TryParse(newValue, out newIntValue))
		{
			// Written only after a successful parse, so a missing or malformed value leaves the
			// stored prefs entry untouched.
			PrefsKeysBackend.setBackendKeyInt(prefsKey, newIntValue, true);
			return newIntValue;
		}
		
		return valueToReplace;
	}

	public float getPropertyIfKeyExistsAndCache(string prefsKey, string key, float valueToReplace)
	{
		string newValue = string.Empty;
		bool hasChangedValueByTest = false;
		
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					newValue = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}
		
		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				newValue = responseJsonData[key]["value"].ToString();
			}
		}
		
		float newFloatValue = valueToReplace;
		if (float.TryParse(newValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out newFloatValue))
		{
			PrefsKeysBackend.setBackendKeyFloat(prefsKey, newFloatValue, true);
			return newFloatValue;
		}
		
		return valueToReplace;
	}
	
	public bool getPropertyIfKeyExistsAndCache(string prefsKey, string key, bool valueToReplace)
	{
		string newValue = string.Empty;
		bool hasChangedValueByTest = false;
		
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" + key))
				{
					newValue = responseJsonData[ABTestSettings.activeTests[i].variant + "_" + key]["value"].ToString();
					hasChangedValueByTest = true;
					break;
				}
			}
		}
		
		if (!hasChangedValueByTest)
		{
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key))
			{
				newValue = responseJsonData[key]["value"].ToString();
			}
		}
		
		int boolInt = valueToReplace ? 1 : 0;
		
		// The stored bool mirrors the returned one; as in the plain bool getter, only 1 maps to
		// true.
		if (int.TryParse(newValue, out boolInt))
		{
			if (boolInt == 1)
			{
				PrefsKeysBackend.setBackendKeyBool(prefsKey, true, true);
				return true;
			}
			else
			{
				PrefsKeysBackend.setBackendKeyBool(prefsKey, false, true);
				return false;
			}
		}
		
		return valueToReplace;
	}
	
	/// <summary>
	/// These shorter overloads store under the response key itself, so key "speed" writes prefs
	/// entry "speed".
	/// </summary>
	public string getPropertyIfKeyExistsAndCache(string key, string valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);		
	}
	
	public int getPropertyIfKeyExistsAndCache(string key, int valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);		
	}
	
	public float getPropertyIfKeyExistsAndCache(string key, float valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);		
	}
	
	public bool getPropertyIfKeyExistsAndCache(string key, bool valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);
	}
	
}
