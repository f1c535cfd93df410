/*
 * Runs in the editor too: ticking change makes the next Update add a LocalizationFontChange to
 * every UILabel in the scene that lacks one, then log how many were added.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocalizationLabelModifier : MonoBehaviour {

	public bool change = false;
	
	void Update ()
	{
		if(change)
		{
			ModifyScripts();
		}
	}
	
	void ModifyScripts()
	{
		// The flag is cleared first, so each tick runs exactly one pass.
		change = false;
		UILabel[] uilabels = GameObject.FindObjectsOfType<UILabel>();
		
		if(uilabels == null || uilabels.Length < 1)
		{
			return;
		}
		
		int ileZmianSkryptow = 0;
		
		for(int i=0, length = uilabels.Length;i< length;i++)
		{
			if(uilabels[i].GetComponent<LocalizationFontChange>() == null)
			{
				uilabels[i].gameObject.AddComponent<LocalizationFontChange>();
				ileZmianSkryptow++;
			}
		}
		
		StaticHelpers.Log("CHANGED LABELS : " + ileZmianSkryptow);
	}
}
