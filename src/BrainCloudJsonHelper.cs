/*
 * Static helpers that guard LitJson lookups: each checks for null and for a JSON object before
 * treating the data as an IDictionary, returning false or null instead of throwing.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class BrainCloudJsonHelper : MonoBehaviour 
{
    public static bool JsonDataContainsKey(JsonData data, string key)
    {
        bool contains = false;

        if (data == null)
        {
            return contains;
        }
        // Arrays and scalars can't be cast to a dictionary, so they report the key as absent.
        if (data.IsObject == false)
        {
            return contains;
        }
        System.Collections.IDictionary dictionary = (System.Collections.IDictionary)data;
        if (dictionary == null)
        {
            return contains;
        }
        if (dictionary.Contains(key))
        {
            contains = true;
        }

        return contains;
    }

    public static System.Collections.IDictionary getDictionaryFromJsonData(JsonData data)
    {
        if (data == null)
        {
            return null;
        }

        if (data.IsObject == false)
        {
            return null;
        }

        return (System.Collections.IDictionary)data;
    }

    /// <summary>
    /// Takes a dictionary that has already been cast; a null one counts as not containing any key.
    /// </summary>
    public static bool tDictionaryContainsKey(System.Collections.IDictionary tdictionary, string key)
    {
        if (tdictionary == null)
        {
            return false;
        }
        if (tdictionary.Contains(key))
        {
            return true;
        }
        return false;
    }
}
