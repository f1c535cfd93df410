/*
 * Keeps a character's animations in step across networked clients. On the owning client each
 * overridden animation call is first sent by RPC to the other clients and then played locally
 * through the base class. While the base class is in its movement animation, every copy records a
 * short, bounded history of timed positions and derives a speed from it. Only copies the local
 * player does not own feed that speed into the walk animation, so remote characters animate from
 * the motion they are seen to make. Switching to movement empties the history, so the speed starts
 * fresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerAnimationManager : AnimationManager
{
	private Transform _transform;
	public float currentVelocity;
	/// <summary>
	/// Cap on stored samples: once the count reaches it, the oldest sample is dropped before a new
	/// one is added, so with 6 the speed spans 5 frame intervals.
	/// </summary>
	public float maxMovementPositions = 6;
	/// <summary>
	/// One sampled world position paired with the Time.time at which it was taken.
	/// </summary>
	[Serializable]
	public class MovementInTime
	{
		public Vector3 position;
		public float time;
		public MovementInTime(Vector3 move, float t)
		{
			position = move;
			time = t;
		}
	}
	/// <summary>
	/// Samples ordered oldest first; getAverageVelocity relies on index 0 being the oldest and the
	/// last index being the newest.
	/// </summary>
	public List<MovementInTime> movements;
	private PhotonView photonView;
	
	void Awake()
	{
		movements = new List<MovementInTime>();
		photonView = GetComponent<PhotonView>();
		_transform = transform;
	} 

    [PunRPC]
    public override void playJumpAnimation()
    {
        // Only the owner sends; on receivers the RPC runs this same method with isMine false, so
        // they play the animation without sending it on again.
        if (photonView.isMine)
            photonView.RPC("playJumpAnimation", PhotonTargets.Others);
        base.playJumpAnimation();
    }

    [PunRPC]
    public override void playIdleAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("playIdleAnimation", PhotonTargets.Others);
        base.playIdleAnimation();
    }

    [PunRPC]
    public override float playClimbStartAnimation(float defaultTime)
    {
        if (photonView.isMine)
            photonView.RPC("playClimbStartAnimation", PhotonTargets.Others, defaultTime);
        return base.playClimbStartAnimation(defaultTime);
    }

    [PunRPC]
    public override void playClimbAnimation(float speed, bool crossFade)
    {
        if (photonView.isMine)
            photonView.RPC("playClimbAnimation", PhotonTargets.Others, speed, crossFade);
        base.playClimbAnimation(speed, crossFade);
    }

    [PunRPC]
    public override float playClimbEndAnimation(float defaultTime)
    {
        if (photonView.isMine)
            photonView.RPC("playClimbEndAnimation", PhotonTargets.Others, defaultTime);
        return base.playClimbEndAnimation(defaultTime);
    }

    [PunRPC]
    public override void playAttackAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("playAttackAnimation", PhotonTargets.Others);
        base.playAttackAnimation();
    }

    [PunRPC]
    public override void playAttackAnimation(int index)
    {
        if (photonView.isMine)
            photonView.RPC("playAttackAnimation", PhotonTargets.Others, index);
        base.playAttackAnimation(index);
    }

    [PunRPC]
    public override void changeAnimationToMovement(float maximumSpeed)
    {
        if (photonView.isMine)
            photonView.RPC("changeAnimationToMovement", PhotonTargets.Others, maximumSpeed);
        // Dropping old samples before entering movement keeps positions from before the switch out
        // of the speed estimate.
        clearMovementList();
        base.changeAnimationToMovement(maximumSpeed);
    }
   
	
	// Update is called once per frame
	void Update () 
	{
        if (isMovementAnimation)
        {
            addMovementToList(new MovementInTime(_transform.position, Time.time));
            currentVelocity = getAverageVelocity();
            // The owner still keeps currentVelocity up to date but leaves its walk animation to
            // its own code; only remote copies drive it from sampled motion.
            if (photonView.isMine)
                return;
            playWalkAnimation(currentVelocity, maxVelocity);
        }
	}
    #region helper functions
    private void clearMovementList()
    {
        if (movements == null)
            movements = new List<MovementInTime>();
        if (movements.Count > 0)
            movements.RemoveRange(0, movements.Count);
    }

    /// <summary>
    /// Straight-line distance between oldest and newest sample divided by their time gap, e.g.
    /// (0,0,0) at 1.0s and (3,4,0) at 1.5s gives 5 / 0.5 = 10.
    /// </summary>
    private float getAverageVelocity()
    {
        // With no list or a single sample there is no interval to measure, so the speed is 0.
        if (movements == null || movements.Count < 2)
            return 0.0f;
        float velocity = 0.0f;

        int index = movements.Count;
        velocity = (movements[index - 1].position - movements[0].position).magnitude / 
                    (movements[index - 1].time - movements[0].time);
        
        return velocity;
    }

    private void addMovementToList(MovementInTime movement)
    {
        // Compares the int count with the float cap, so with 6 the seventh sample pushes out the
        // first.
        if (movements.Count >= maxMovementPositions)
            movements.RemoveAt(0);
        movements.Add(movement);
    }
    #endregion
}
