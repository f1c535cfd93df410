/*
 * Drives the mission HUD pieces: the mission button, the notification counter and the completed
 * badge. Each show method forwards to that piece's panel animation. A callback object and method
 * name are passed along only when a callback object is supplied.
 */
using UnityEngine;

public class MissionHUDController : MonoBehaviour {
	
	public UILabel notifications;
	public PanelAnimationInfo missionButtonAnimation;
	public PanelAnimationInfo notificationsAnimation;
	public PanelAnimationInfo missionCompletedBadge;

	public Transform missionButtonAnchor= null;
	
	public void showMissionButton(bool show, GameObject notify= null, string method="") {
		
		if(notify != null) {
			missionButtonAnimation.Animate(show, notify, method);
		} else {
			missionButtonAnimation.Animate(show);
		}
	}
	
	public void showMissionNotificationNumber(bool show, int number= 1) {

		notificationsAnimation.Animate(show);
		
		// The label text is only updated when showing, so hiding keeps the last number.
		if(show)
			notifications.text= number.ToString();
		
	}
	
	public void showMissionCompletedBadge(bool show, GameObject notify= null, string method="") {
		
		if(notify != null) {
			missionCompletedBadge.Animate(show, notify, method);
		} else {
			missionCompletedBadge.Animate(show);
		}
	}


	public void setButtonHeight(float y)
	{
		// Keeps the anchor's current x, sets y, and forces z to 0.
		missionButtonAnchor.transform.localPosition = new Vector3(missionButtonAnchor.transform.localPosition.x, y, 0);

	}
}
