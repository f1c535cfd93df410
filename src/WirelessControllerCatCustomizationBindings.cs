/*
 * Gamepad bindings for the cat customization screen: the forward button clicks the first usable
 * forward button, and when none qualifies it calls CatModelPressed. Stick starts and D-pad presses
 * click the left arrow for negative x and the right arrow otherwise.
 */
using UnityEngine;

public class WirelessControllerCatCustomizationBindings : WirelessControllerSimpleMenuBindings {
	public CharacterCustomization characterCustomization;
	public UIButton leftArrow;
	public UIButton rightArrow;

	void Start () {
		if(characterCustomization == null){
			// Falls back to a scene search when nothing is assigned; if none exists the field
			// stays null, which Button4Down allows for.
			characterCustomization = FindObjectOfType<CharacterCustomization>();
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
		
		if(characterCustomization != null)
			characterCustomization.CatModelPressed();
	}
	
	public override void LeftStickMoveStart (Vector2 direction){
		// Zero x, such as a purely vertical push, goes to the right arrow.
		if(direction.x < 0){
			UseLeftArrow();
		}
		else{
			UseRightArrow();
		}
	}
	
	public override void DpadArrowDown (Vector2 direction){
		if(direction.x < 0){
			UseLeftArrow();
		}
		else{
			UseRightArrow();
		}
	}

	void UseLeftArrow (){
		// An inactive arrow is skipped, so presses at that end of the list do nothing.
		if(leftArrow != null && leftArrow.gameObject.activeInHierarchy){
			leftArrow.SendMessage("OnClick");
		}
	}
	
	void UseRightArrow (){
		if(rightArrow != null && rightArrow.gameObject.activeInHierarchy){
			rightArrow.SendMessage("OnClick");
		}
	}
}
