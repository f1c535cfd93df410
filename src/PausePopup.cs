/*
 * Animates the pause menu's buttons and background in or out together. When showing, it places the
 * restart, main menu and return buttons on one row: either the restart button's authored height or
 * y = 0.
 */
using UnityEngine;

public class PausePopup : MonoBehaviour
{
	private float everyPlayOnButtonsY;
	private bool everyPlayOn;

	[System.Serializable]
	public class GUIElements
	{
		public PanelAnimationInfo restartButtonAnimation;
		public PanelAnimationInfo mainMenuButtonAnimation;
		public PanelAnimationInfo returnButtonAnimation;
		public PanelAnimationInfo closeButtonAnimation;
		public PanelAnimationInfo backgroundAnimation;
		public Transform restartPosition;
		public Transform mainMenuPosition;
		public Transform returnPosition;
	}

	public GUIElements elements;

	void Start ()
	{
		// Captures the restart button's authored y before any showPopup call moves it. Later calls
		// reuse it as the raised row height.
		everyPlayOnButtonsY = elements.restartPosition.localPosition.y;
	}

	public void showPopup (bool show, bool everyPlayOn)
	{
		if (show) {
			
			this.everyPlayOn = everyPlayOn;
			
			// With everyPlayOn, all three buttons take the captured y; otherwise they drop to y =
			// 0. x and z are kept.
			if (everyPlayOn) {				
				elements.restartPosition.localPosition = new Vector3(elements.restartPosition.localPosition.x, everyPlayOnButtonsY, elements.restartPosition.localPosition.z);
				elements.mainMenuPosition.localPosition = new Vector3(elements.mainMenuPosition.localPosition.x, everyPlayOnButtonsY, elements.mainMenuPosition.localPosition.z);
				elements.returnPosition.localPosition = new Vector3(elements.returnPosition.localPosition.x, everyPlayOnButtonsY, elements.returnPosition.localPosition.z);
			} else {
				elements.restartPosition.localPosition = new Vector3(elements.restartPosition.localPosition.x, 0, elements.restartPosition.localPosition.z);
				elements.mainMenuPosition.localPosition = new Vector3(elements.mainMenuPosition.localPosition.x, 0, elements.mainMenuPosition.localPosition.z);
				elements.returnPosition.localPosition = new Vector3(elements.returnPosition.localPosition.x, 0, elements.returnPosition.localPosition.z);
			}

		}

		// The five animations run for both show and hide. Positions change only when showing, so
		// hiding keeps the last layout.
		elements.restartButtonAnimation.Animate (show);
		elements.mainMenuButtonAnimation.Animate (show);
		elements.returnButtonAnimation.Animate (show);
		elements.closeButtonAnimation.Animate (show);
		elements.backgroundAnimation.Animate (show);
	}
}
