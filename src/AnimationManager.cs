using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a character's animations on its Animation component (on the character or one of its
/// children), with the clip names and speeds of the character's WalkAnimations. Walk and run play
/// faster the closer the speed is to the maximum; idle turns, after a random time, into a random
/// idle or into the second idle. Clips that end into something else (idle1To2 into idle2, a random
/// idle back to idle, an attack back to idle, jump start into flying) call playIdle2,
/// endRandomIdle, endAttackAnimation and playJumpFlyingAnimation from the clip's end.
/// Every animation call is virtual: NetworkAnimationManager and MultiplayerAnimationManager mirror
/// them to the other clients.
/// </summary>
public class AnimationManager : MonoBehaviour {

	/// <summary>
	/// The clip names; the WalkAnimations on the same GameObject when none is given.
	/// </summary>
	public WalkAnimations walkAnimations;

	/// <summary>
	/// The maximum speed of the movement going on, given by changeAnimationToMovement.
	/// </summary>
	public float maxVelocity;
	/// <summary>
	/// True from changeAnimationToMovement until another kind of animation (idle, jump, climb,
	/// attack) plays.
	/// </summary>
	public bool isMovementAnimation = false;

	private Animation _animation;
	/// <summary>
	/// Movement clip speeds are multiplied by this: 1 / the character's scale once
	/// adjustAnimationsForScale ran, so a character half the base size walks its clip twice as
	/// fast.
	/// </summary>
	private float scaleSpeedFactor = 1.0f;
	private bool isInIdle2 = false;

	private WalkAnimations getWalkAnimations()
	{
		if (walkAnimations == null) {
			walkAnimations = GetComponent<WalkAnimations>();
		}
		return walkAnimations;
	}

	private Animation getAnimation()
	{
		if (_animation == null) {
			_animation = GetComponentInChildren<Animation>();
		}
		return _animation;
	}

	/// <summary>
	/// Plays the clip at the speed if the character has it; false when it does not.
	/// </summary>
	private bool playClip(string animationName, float speed)
	{
		if (!isAnimationKeyOk(animationName)) {
			return false;
		}
		Animation anim = getAnimation();
		anim[animationName].speed = speed;
		anim.Play(animationName);
		return true;
	}

	/// <summary>
	/// Leaves movement and idle: the pending idle changes are dropped.
	/// </summary>
	private void leaveIdleAndMovement()
	{
		isMovementAnimation = false;
		stopIdleTimers();
	}

	private void stopIdleTimers()
	{
		CancelInvoke("playIdleChange");
		CancelInvoke("playRandomIdle");
	}

	/// <summary>
	/// Sets the timers of the idle playing now: the change to the second idle after
	/// idleChangeMinTimeRange..idleChangeMaxTimeRange seconds (from the first idle, when the idle is
	/// divided and changes after a random time), and a random idle after
	/// idleMinTimeRange..idleMaxTimeRange seconds (when this idle has random idles).
	/// </summary>
	private void startIdleTimers()
	{
		WalkAnimations anims = getWalkAnimations();
		stopIdleTimers();
		if (!isInIdle2 && anims.isIdleDivided && anims.isIdleChangedAfterRandomTime) {
			Invoke("playIdleChange", Random.Range(anims.idleChangeMinTimeRange, anims.idleChangeMaxTimeRange));
		}
		bool withRandom = isInIdle2 ? anims.isIdle2WithRandom : anims.isIdleWithRandom;
		List<string> randomIdles = isInIdle2 ? anims.randomIdles2 : anims.randomIdles1;
		if (withRandom && randomIdles != null && randomIdles.Count > 0) {
			Invoke("playRandomIdle", Random.Range(anims.idleMinTimeRange, anims.idleMaxTimeRange));
		}
	}

	#region scale

	/// <summary>
	/// Called with the character's scale when it is set up; adjusts the animation speeds to it
	/// when the WalkAnimations asks for it (shouldAdjustAnimationsForScale).
	/// </summary>
	public virtual void InitializeScale(float scale)
	{
		if (getWalkAnimations().shouldAdjustAnimationsForScale) {
			adjustAnimationsForScale(scale);
		}
	}

	/// <summary>
	/// A character smaller than the base one would seem slow while walking: its movement clips
	/// (walk, run, climb) play 1 / scale times faster, e.g. twice as fast at scale 0.5.
	/// </summary>
	public virtual void adjustAnimationsForScale(float scale)
	{
		scaleSpeedFactor = 1.0f / scale;
	}

	#endregion

	#region movement

	/// <summary>
	/// Enters movement with the given maximum speed.
	/// </summary>
	public virtual void changeAnimationToMovement(float maximumSpeed)
	{
		stopIdleTimers();
		maxVelocity = maximumSpeed;
		isMovementAnimation = true;
	}

	/// <summary>
	/// Walk at speed out of maxSpeed: the walk clip plays at walkBaseSpeed * speed / maxSpeed
	/// (e.g. 1 at half the maximum speed). With the walk divided, the movement entry whose
	/// character speed range holds the speed plays instead, at its base animation speed.
	/// </summary>
	public virtual void playWalkAnimation(float speed, float maxSpeed)
	{
		WalkAnimations anims = getWalkAnimations();
		playMovementClip(speed, maxSpeed, anims.walk, anims.walkBaseSpeed);
	}

	/// <summary>
	/// Run at speed out of maxSpeed, like playWalkAnimation with the run clip and runBaseSpeed.
	/// </summary>
	public virtual void playRunAnimation(float speed, float maxSpeed)
	{
		WalkAnimations anims = getWalkAnimations();
		playMovementClip(speed, maxSpeed, anims.run, anims.runBaseSpeed);
	}

	private void playMovementClip(float speed, float maxSpeed, string clip, float baseSpeed)
	{
		if (!isMovementAnimation) {
			changeAnimationToMovement(maxSpeed);
		}
		WalkAnimations anims = getWalkAnimations();
		if (anims.isWalkDivided) {
			for (int i = 0; i < anims.movementAnimations.Count; i++) {
				MovementAnimationSerialized entry = anims.movementAnimations[i];
				if (speed >= entry.characterSpeedMinimum && speed <= entry.characterSpeedMaximum) {
					playClip(entry.animationName, entry.baseAnimationSpeed * scaleSpeedFactor);
					return;
				}
			}
			return;
		}
		playClip(clip, baseSpeed * speed / maxSpeed * scaleSpeedFactor);
	}

	#endregion

	#region idle

	/// <summary>
	/// The first idle clip alone, with no random idles or idle change to follow.
	/// </summary>
	public virtual void playSimpleIdleAnimation()
	{
		leaveIdleAndMovement();
		isInIdle2 = false;
		playClip(getWalkAnimations().idle, 1.0f);
	}

	/// <summary>
	/// The first idle clip, then after a random time a random idle or the change to the second
	/// idle.
	/// </summary>
	public virtual void playIdleAnimation()
	{
		leaveIdleAndMovement();
		isInIdle2 = false;
		playClip(getWalkAnimations().idle, 1.0f);
		startIdleTimers();
	}

	/// <summary>
	/// Goes from the first idle to the second through the idle1To2 clip (which calls playIdle2 when
	/// it ends); straight to the second idle when there is no such clip.
	/// </summary>
	public virtual void playIdleChange()
	{
		stopIdleTimers();
		if (!playClip(getWalkAnimations().idle1To2, 1.0f)) {
			playIdle2();
		}
	}

	/// <summary>
	/// The second idle clip, with its own random idles.
	/// </summary>
	public virtual void playIdle2()
	{
		stopIdleTimers();
		isInIdle2 = true;
		playClip(getWalkAnimations().idle2, 1.0f);
		startIdleTimers();
	}

	/// <summary>
	/// One of the random idles of the idle playing now (randomIdles1 or randomIdles2), picked at
	/// random; the clip calls endRandomIdle when it ends.
	/// </summary>
	public virtual void playRandomIdle()
	{
		stopIdleTimers();
		WalkAnimations anims = getWalkAnimations();
		List<string> randomIdles = isInIdle2 ? anims.randomIdles2 : anims.randomIdles1;
		string randomIdle = randomIdles[Random.Range(0, randomIdles.Count)];
		if (!playClip(randomIdle, 1.0f)) {
			startIdleTimers();
		}
	}

	/// <summary>
	/// Back from a random idle to the idle it came from, and its timers start again.
	/// </summary>
	public virtual void endRandomIdle()
	{
		WalkAnimations anims = getWalkAnimations();
		playClip(isInIdle2 ? anims.idle2 : anims.idle, 1.0f);
		startIdleTimers();
	}

	#endregion

	#region jump

	/// <summary>
	/// The jump clip, or with the jump divided the jump start clip (which calls
	/// playJumpFlyingAnimation when it ends).
	/// </summary>
	public virtual void playJumpAnimation()
	{
		leaveIdleAndMovement();
		WalkAnimations anims = getWalkAnimations();
		playClip(anims.isJumpDivided ? anims.jumpStart : anims.jump, 1.0f);
	}

	/// <summary>
	/// The flying part of a divided jump.
	/// </summary>
	public virtual void playJumpFlyingAnimation()
	{
		playClip(getWalkAnimations().jumpFly, 1.0f);
	}

	/// <summary>
	/// Landing: the landing clip of a divided jump, otherwise straight back to idle.
	/// </summary>
	public virtual void playJumpEndAnimation()
	{
		WalkAnimations anims = getWalkAnimations();
		if (anims.isJumpDivided && playClip(anims.jumpLand, 1.0f)) {
			return;
		}
		playIdleAnimation();
	}

	#endregion

	#region climb

	/// <summary>
	/// The climb start clip of a divided climb. Returns how long the start takes: the engine
	/// stand-in's clips carry no length, so this is the given default time.
	/// </summary>
	public virtual float playClimbStartAnimation(float defaultTime)
	{
		leaveIdleAndMovement();
		WalkAnimations anims = getWalkAnimations();
		if (anims.isClimbDivided) {
			playClip(anims.climbStart, anims.climbBaseSpeed * scaleSpeedFactor);
		}
		return defaultTime;
	}

	/// <summary>
	/// The climbing clip at climbBaseSpeed * speed. There is no cross-fade in the engine stand-in,
	/// so a cross-faded climb starts at once like a played one.
	/// </summary>
	public virtual void playClimbAnimation(float speed, bool crossFade)
	{
		leaveIdleAndMovement();
		WalkAnimations anims = getWalkAnimations();
		playClip(anims.climbMiddle, anims.climbBaseSpeed * speed * scaleSpeedFactor);
	}

	/// <summary>
	/// The climb end clip of a divided climb; returns how long the end takes, like
	/// playClimbStartAnimation.
	/// </summary>
	public virtual float playClimbEndAnimation(float defaultTime)
	{
		leaveIdleAndMovement();
		WalkAnimations anims = getWalkAnimations();
		if (anims.isClimbDivided) {
			playClip(anims.climbEnd, anims.climbBaseSpeed * scaleSpeedFactor);
		}
		return defaultTime;
	}

	#endregion

	#region attack

	/// <summary>
	/// An attack: a random one of the attack animations when they are random, otherwise the first.
	/// </summary>
	public virtual void playAttackAnimation()
	{
		WalkAnimations anims = getWalkAnimations();
		int index = 0;
		if (anims.isAttackAnimRandom) {
			index = Random.Range(0, anims.attackAnimations.Count);
		}
		playAttackAnimation(index);
	}

	public virtual void playAttackAnimation(int index)
	{
		actualPlayAttackAnimation(getWalkAnimations().attackAnimations[index]);
	}

	/// <summary>
	/// Plays the attack clip; the clip calls endAttackAnimation when it ends.
	/// </summary>
	public virtual void actualPlayAttackAnimation(string animName)
	{
		leaveIdleAndMovement();
		playClip(animName, 1.0f);
	}

	/// <summary>
	/// Back to idle after an attack, unless the character moved meanwhile.
	/// </summary>
	public virtual void endAttackAnimation()
	{
		if (!isMovementAnimation) {
			playIdleAnimation();
		}
	}

	#endregion

	/// <summary>
	/// True when the character's Animation has a clip of that name.
	/// </summary>
	public virtual bool isAnimationKeyOk(string animationName)
	{
		Animation anim = getAnimation();
		return !string.IsNullOrEmpty(animationName) && anim != null && anim[animationName] != null;
	}
}
