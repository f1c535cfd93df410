/*
 * Base gamepad bindings for menus built from UIButtons: the back and forward buttons click the
 * first usable entry in their lists, and the shoulder buttons cycle through tabs with wrap-around.
 * A list button is usable when it is non-null, active in the hierarchy, not under a nearly
 * transparent UIPanel, and has an enabled collider; subclasses reuse these checks. Tabs are only
 * checked for being non-null with an enabled collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class WirelessControllerSimpleMenuBindings : WirelessControllerInputBindings {
	public List<UIButton> forwardButtons;
	public List<UIButton> backwardButtons;
	public List<UIButton> tabs = new List<UIButton>();
	
	/// <summary>
	/// Starts at 0, so the first RB press goes to index 1 and the first LB press to the last tab.
	/// </summary>
	private int currentTabIndex = 0;
	
	public override void Button2Down (){
		if(backwardButtons == null)
			return;
		
		for (int i = 0; i < backwardButtons.Count; i++){
			// List order sets priority: only the first button passing every check is clicked.
			if(backwardButtons[i] != null && backwardButtons[i].gameObject.activeInHierarchy && IsButtonVisible(backwardButtons[i].gameObject) && IsButtonEnabled(backwardButtons[i])){
				backwardButtons[i].SendMessage("OnClick");
				return;
			}
		}
	}
	
	public override void Button4Down (){
		if(forwardButtons == null)
			return;
		
		for (int i = 0; i < forwardButtons.Count; i++){
			if(forwardButtons[i] != null && forwardButtons[i].gameObject.activeInHierarchy && IsButtonVisible(forwardButtons[i].gameObject) && IsButtonEnabled(forwardButtons[i])){
				forwardButtons[i].SendMessage("OnClick");
				return;
			}
		}
	}
	
	public override void ButtonLBDown (){
		if(tabs == null || tabs.Count < 1)
			return;
		
		// Wraps below the first tab: with 3 tabs, index 0 becomes 3 and then 2 after the
		// decrement.
		if(currentTabIndex <= 0){
			currentTabIndex = tabs.Count;
		}
		
		currentTabIndex--;
		
		// A disabled tab is still stepped onto, so the next press continues from its index.
		if(tabs[currentTabIndex] != null && IsButtonEnabled(tabs[currentTabIndex])){
			tabs[currentTabIndex].SendMessage("OnClick");
		}
	}
	
	public override void ButtonRBDown (){
		if(tabs == null || tabs.Count < 1)
			return;
		
		// Wraps past the last tab: with 3 tabs, index 2 becomes -1 and then 0.
		if(currentTabIndex >= tabs.Count-1){
			currentTabIndex = -1;
		}
		currentTabIndex++;
		
		if(tabs[currentTabIndex] != null && IsButtonEnabled(tabs[currentTabIndex])){
			tabs[currentTabIndex].SendMessage("OnClick");
		}
	}
	
	protected bool IsButtonVisible (GameObject obj){
		while(obj != null){
			UIPanel panel = obj.GetComponent<UIPanel>();
			// Any panel with alpha under 0.05 on the object or one of its ancestors hides the
			// button.
			if(panel != null && panel.alpha < 0.05){
				return false;
			}
			if(obj.transform.parent != null){
				obj = obj.transform.parent.gameObject;
			}
			else{
				return true;
			}
		}
		return true;
	}
	
	protected bool IsButtonEnabled (UIButton button){
		if(button == null)
			return false;
		
		Collider col = button.gameObject.GetComponent<Collider>();
		// A button with no Collider counts as disabled.
		return col != null && col.enabled;
	}
}
