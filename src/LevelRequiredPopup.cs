/*
 * Shows a text popup that also keeps the LevelParams it was opened with; closing animates the
 * panel out.
 */
using UnityEngine;

public class LevelRequiredPopup : MonoBehaviour
{
	private PanelAnimationInfo panelAnimation;
	
	public UILabel mainText;
	
	public LevelParams levelTimeChallenge;
		
	private void Awake ()
	{
		// The PanelAnimationInfo must sit on this same GameObject.
		panelAnimation = GetComponent<PanelAnimationInfo> ();
	}

	public void showPopup (string text, LevelParams levelTimeChallenge)
	{
		this.levelTimeChallenge = levelTimeChallenge;
		mainText.text = text;
		panelAnimation.Animate (true);
	}
	
	public void closePopup ()
	{
		panelAnimation.Animate (false);
	}

}
