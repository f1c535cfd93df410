/*
 * Extends Points so a mess object remembers which player last moved it, directly or through a
 * chain of other NetworkPoints objects, and reports points only when that player is the local one.
 * Collisions update the attribution before the base handling runs. Reset clears attribution and
 * motion. The setBaseClassVariables overloads copy settings from a Points or PointsOnCollision and
 * rerun Awake.
 */
using UnityEngine;

public class NetworkPoints : Points
{
	private Rigidbody _rigidbody;


	/// <summary>
	/// int.MinValue means no player has touched the object yet.
	/// </summary>
	private int lastPlayerID = int.MinValue;

	protected override void OnCollisionEnter(Collision col)
	{
		if (col.transform.tag == "Player" || col.transform.tag == "OtherPlayer")
		{
			lastPlayerID = col.transform.GetComponent<PhotonView>().ownerId;
		}
		else
		{
			NetworkPoints colliderNetworkPoints = col.transform.GetComponent<NetworkPoints>();
			// Ownership passes along only from an attributed object: if player 3 knocks box A into
			// box B, B also records 3.
			if (colliderNetworkPoints &&  colliderNetworkPoints.lastPlayerID > int.MinValue)
			{
				lastPlayerID = colliderNetworkPoints.LastPlayerID;
			}
		}

		base.OnCollisionEnter(col);
	}


	public int LastPlayerID
	{
		get { return lastPlayerID; }
		set
		{ 
		    lastPlayerID = value; 
		}
	}

	public void Reset()
	{
        lastPlayerID = int.MinValue;

		if (_rigidbody == null)
		{
			// The rigidbody is fetched once and cached.
			_rigidbody = rigidbody;
		}
		// Kinematic bodies are skipped when their velocities are zeroed.
		if (_rigidbody != null && !_rigidbody.isKinematic)
		{
			_rigidbody.velocity = Vector3.zero;
			_rigidbody.angularVelocity = Vector3.zero;
		}


		restartCheckMess();
		restartAddedPoints();
	}

	public void setBaseClassVariables(PointsOnCollision points)
	{
		this.PointsForMess = points.PointsForMess;
		this.soundOnCollision = points.soundOnCollision;
		this.messDistance = points.messDistance;
		this.timeBetweenSounds = points.timeBetweenSounds;
		this.maxVolumeSpeed = points.maxVolumeSpeed;
		this.color = points.color;
		this.displayName = points.displayName;
		this.displayGrandparent = points.displayGrandparent;

		// Awake is run again so the base setup uses the copied values.
		Awake();
	}

	public void setBaseClassVariables(Points points)
	{
		this.PointsForMess = points.PointsForMess;
		this.soundOnCollision = points.soundOnCollision;
		this.messDistance = points.messDistance;
		this.timeBetweenSounds = points.timeBetweenSounds;
		this.maxVolumeSpeed = points.maxVolumeSpeed;
		this.color = points.color;
		this.displayName = points.displayName;
		this.displayGrandparent = points.displayGrandparent;

		Awake();
	}

	public override void sendPointsInfo()
	{
		// Points go out only from the client whose own player made the last hit, so each mess
		// counts on one client.
		if (LastPlayerID > int.MinValue && LastPlayerID == NetworkPlayer.MyInstance.photonView.ownerId)
		{
			base.sendPointsInfo();
		}
	}
}
