/*
 * Gamepad bindings for the main menu. Left-stick starts and D-pad presses choose multiplayer for
 * negative x and singleplayer otherwise, then refresh the highlight by editing the start colours
 * of the two TweenColor components. The forward button clicks the first usable forward button, or
 * the chosen one when none qualifies.
 */
using UnityEngine;

public class WirelessControllerMainMenuBindings : WirelessControllerSimpleMenuBindings {
	public UIButton singleplayerButton;
	public UIButton multiplayerButton;
	
	public TweenColor singleplayerTween;
	public TweenColor multiplayerTween;
	
	private UIButton activeButton;
	/// <summary>
	/// The singleplayer tween's from colour, captured in Start before any highlight change and
	/// reused as the start colour of whichever button is chosen.
	/// </summary>
	private Color tweenFromColor;
	
	void Start () {
		activeButton = singleplayerButton;
		tweenFromColor = singleplayerTween.from;
	}
	
	/// <summary>
	/// Zero x, such as a purely vertical push, selects singleplayer.
	/// </summary>
	public override void LeftStickMoveStart (Vector2 direction){
		if(direction.x < 0){
			activeButton = multiplayerButton;
		}
		else{
			activeButton = singleplayerButton;
		}
		HighlightActiveButton();
	}
	
	public override void DpadArrowDown (Vector2 direction){
		if(direction.x < 0){
			activeButton = multiplayerButton;
		}
		else{
			activeButton = singleplayerButton;
		}
		HighlightActiveButton();
	}
	
	public override void Button4Down (){
		if(forwardButtons != null){
			for(int i = 0; i < forwardButtons.Count; i++){
				if(forwardButtons[i] != null && forwardButtons[i].gameObject.activeInHierarchy && IsButtonVisible(forwardButtons[i].gameObject) && IsButtonEnabled(forwardButtons[i])){
					forwardButtons[i].SendMessage("OnClick");
					return;
				}
			}
		}
		// Sent to the chosen button, which starts as singleplayer.
		activeButton.SendMessage("OnClick");
	}
	
	/// <summary>
	/// The unchosen button's from colour is set to its own to colour, so its tween stays one
	/// colour, while the chosen button tweens from the captured colour.
	/// </summary>
	void HighlightActiveButton (){
		if(activeButton == singleplayerButton){
			singleplayerTween.from = tweenFromColor;
			multiplayerTween.from = multiplayerTween.to;
		}
		else{
			multiplayerTween.from = tweenFromColor;
			singleplayerTween.from = singleplayerTween.to;
		}
	}
}
