/*
 * Shows or hides an in-app purchase panel: showPopup plays the animation from the
 * PanelAnimationInfo that RequireComponent attaches and Awake caches, while forceShowPopup toggles
 * the GameObject directly, skipping animation.
 */
using UnityEngine;

[RequireComponent(typeof(PanelAnimationInfo))]
public class InAppGUIController : MonoBehaviour
{
	#region Fields

	private PanelAnimationInfo panelAnimation;

	#endregion


	#region Init

	private void Awake()
	{
		panelAnimation = GetComponent<PanelAnimationInfo>();
		if (panelAnimation == null)
		{
			Debug.LogError("InAppGUIController, PanelAnimation == null!");
		}
	}

	#endregion


	#region Public methods

	public void showPopup(bool show)
	{
		panelAnimation.Animate(show, false);
	}

	//INAPP_PRIORITY
	public void forceShowPopup(bool show)
	{
		NGUITools.SetActive(gameObject, show);
	}
	//INAPP_PRIORITY

	#endregion
}
