// Stand-in for the game's Facebook/Twitter posting wrapper: no network can be reached, so each post is logged and its receiver is told postCanceled on the next frame.
using UnityEngine;

public class SocialControllerPro
{
	public static readonly SocialControllerPro Instance = new SocialControllerPro();

	// The game's SocialControllerInterface implementer, which this assembly cannot see; answered by SendMessage.
	MonoBehaviour receiver;

	public void setReceiver(MonoBehaviour receiver)
	{
		this.receiver = receiver;
	}

	public void postFBScreenShot(string link, string title, string description, string pictureUrl)
	{
		Debug.Log("[social] postFBScreenShot " + link + " " + title + " " + description + " " + pictureUrl);
		answerCanceled();
	}

	public void postTWScreenShot(string link, string title, string description)
	{
		Debug.Log("[social] postTWScreenShot " + link + " " + title + " " + description);
		answerCanceled();
	}

	void answerCanceled()
	{
		MonoBehaviour target = receiver;
		Engine.NextFrame(() =>
		{
			if (target != null)
				target.SendMessage("postCanceled");
		});
	}
}
