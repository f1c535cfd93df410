/*
 * Registers this screen's forward and backward UIButtons with the scene's
 * WirelessControllerSimpleMenuBindings, both on enable and after a level loads. When a binding
 * list is null, it adopts this component's list object. Otherwise it appends entries that are
 * non-null and not already present, so calling it more than once adds nothing new.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class WirelessControllerGUIGameplayButtons : MonoBehaviour 
{
	public List<UIButton> forwardButtons;
	public List<UIButton> backwardButtons;

	WirelessControllerSimpleMenuBindings bindings;

	void OnEnable() 
	{
		AssignButtons();
	}

	/// <summary>
	/// It's possible for scripts to init AFTER OnEnable's been triggered. Couroutines are a viable option but seem to finnicky.
	/// </summary>
	/// <param name="level">Level.</param>
	void OnLevelWasLoaded(int level)
	{
		AssignButtons();
	}
	
	void AssignButtons()
	{
		// Does nothing when no bindings object is found in the scene.
		bindings = FindObjectOfType<WirelessControllerSimpleMenuBindings>();
		if(bindings == null)
			return;

		if(bindings.forwardButtons == null)
		{

			// The same list instance is shared from here on, so later changes to either side's
			// list show up in both.
			bindings.forwardButtons = forwardButtons;
		}
		else if(forwardButtons != null)
		{
			for(int i = 0; i < forwardButtons.Count; i ++)
			{
				// The Contains check keeps repeated calls from OnEnable and OnLevelWasLoaded from
				// adding duplicate buttons.
				if(forwardButtons[i] != null && !bindings.forwardButtons.Contains(forwardButtons[i]))
				{
					bindings.forwardButtons.Add(forwardButtons[i]);
				}	
			}
		}

		if(bindings.backwardButtons == null)
		{

			bindings.backwardButtons = backwardButtons;
		}
		else if(backwardButtons != null)
		{
			for(int i = 0; i < backwardButtons.Count; i++)
			{
				if(backwardButtons[i] != null && !bindings.backwardButtons.Contains(backwardButtons[i]))
				{
					bindings.backwardButtons.Add(backwardButtons[i]);
				}
			}
		}
		
	}
}
