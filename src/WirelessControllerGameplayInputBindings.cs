/*
 * Maps gamepad input to gameplay actions on inputController: button 1 interacts or opens doors,
 * button 3 attacks, button 4 clicks the first usable forward button or otherwise jumps, the left
 * stick moves and the right stick drives swipe processing, with an end call when each stick
 * returns to rest. Button 2 keeps the inherited menu back behaviour.
 */
using UnityEngine;

public class WirelessControllerGameplayInputBindings : WirelessControllerSimpleMenuBindings {
	public InputController inputController;
	
	public override void Button1Down (){
		// An active interaction takes priority over doors; when neither is available the press
		// does nothing.
		if(InteractionController.Instance.activeInteraction != null){
			inputController.interactionPressed();
		}
		else if(inputController.gameflowController.doorController.activeDoors != null){
			inputController.openDoors();
		}
	}
	
	public override void Button2Down (){
		base.Button2Down ();
	}
	
	public override void Button3Down (){
		inputController.attack1();
	}
	
	public override void Button4Down (){
		if(forwardButtons == null)
			return;
		
		// A visible, enabled forward button consumes the press, so the character jumps only when
		// no menu button can take it.
		for (int i = 0; i < forwardButtons.Count; i++){
			if(forwardButtons[i] != null && forwardButtons[i].gameObject.activeInHierarchy && IsButtonVisible(forwardButtons[i].gameObject) && IsButtonEnabled(forwardButtons[i])){
				forwardButtons[i].SendMessage("OnClick");
				return;
			}
		}
		
		inputController.jump();
	}
	
	public override void LeftStickMove (Vector2 moveDirection){
		inputController.move(moveDirection);
	}

	public override void RightStickMove (Vector2 moveDirection){
		inputController.processSwipe(moveDirection);
	}
	
	public override void LeftStickStop (Vector2 direction){
		inputController.endMove(direction);
	}
	
	public override void RightStickStop (Vector2 direction){
		inputController.endSwipeWithValue(direction);
	}
}
