/*
 * Runs a networked countdown on the PhotonView owner. Only the owner starts, stops and advances
 * the elapsed time, capping it at the duration and sending OnNetworkTimerComplete to this
 * GameObject. The component adds itself to the observed list, so the owner streams duration,
 * running and elapsed time and other clients take those values.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkTimer : MonoBehaviour 
{
	private PhotonView photonView;
	public float elapsedTime;
	private float duration = 120; // default 2 minutes
	private float startTime;
	private bool running;		

	/// <summary>
	/// Ignored on clients that do not own the view.
	/// </summary>
	public void StartTimer (float duration) {
        if (photonView.isMine)
        {
            this.duration = duration;
            elapsedTime = 0.0f;
            startTime = Time.time;
            running = true;
        }
	}
	
	public void StopTimer () {
        if (photonView.isMine)
    		running = false;
	}
	
	public float ElapsedTime {
		get{ return elapsedTime; }
	}
	
	public float Duration {
		get{ return duration; }
	}
	
	void Update ()
	{
		if(running && photonView.isMine)
		{
			elapsedTime = Time.time - startTime;
			// Caps the reported time, e.g. with duration 120 an elapsed 120.03 becomes 120 before
			// completion is announced.
			if(elapsedTime > duration)
			{
				StopTimer();
				elapsedTime = duration;
				SendMessage("OnNetworkTimerComplete", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void Awake()
	{
		photonView = GetComponent<PhotonView>();
		// Being observed is what makes Photon call OnPhotonSerializeView for this component.
		photonView.ObservedComponents.Add(this);
	}
	
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{		
		if(stream.isWriting)
		{
			stream.SendNext(duration);
			stream.SendNext(running);
			stream.SendNext(elapsedTime);
		}
		else
		{
			// Values must be read in the order they were written: duration, running, elapsedTime.
			duration = (float)stream.ReceiveNext();
			running = (bool) stream.ReceiveNext();
			elapsedTime = (float)stream.ReceiveNext();
			// Rebuilt from the received time so startTime stays consistent with it.
			startTime = Time.time - elapsedTime;
		}
	}
}
