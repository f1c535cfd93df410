using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Names of animation clips and tuning values for a character's idle, movement, jump, climb and
/// attack.
/// </summary>
public class WalkAnimations : MonoBehaviour {
	
	// this will adjust animation speeds if it needs to
	// for example a character smaller than the base one will seem slow while walking,
	// with this method the animation speed will increase accordingly to the scale
	public bool shouldAdjustAnimationsForScale= false;	
	
	//IDLE
	public string idle;
	public bool isIdleDivided = false;
	public bool isIdleChangedAfterRandomTime = false;
	public string idle1To2;
	public string idle2; //divided from 1
	public bool isIdleWithRandom = false;
	public bool isIdle2WithRandom = false;
	/// <summary>
	/// Min and max of a time range used by the idle switching.
	/// </summary>
	public float idleMinTimeRange;
	public float idleMaxTimeRange;
	public float idleChangeMinTimeRange;
	public float idleChangeMaxTimeRange;
	
	public List<string> randomIdles1;
	public List<string> randomIdles2;
	
	//MOVE
	public bool isWalkDivided = false;
	
	public List<MovementAnimationSerialized> movementAnimations;
	
	//speeds
	public float walkBaseSpeed = 2.0f;
	public float runBaseSpeed = 4.0f;
	public float climbBaseSpeed = 1.0f;
	//walk
	public string walk;
	//run
	public string run;
	
	//jump
	public bool isJumpDivided = false;
	public string jump;
	public string jumpStart;
	public string jumpFly;
	public string jumpFly2;
	public string jumpLand;
	public string doubleJump;
	
	//climb
	public bool isClimbDivided = false;
	public string climbStart;
	public string climbMiddle;
	public string climbEnd;
	
	//attack animation
	public bool isAttackAnimRandom;
	/// <summary>
	/// Used together with isAttackAnimRandom.
	/// </summary>
	public List<string> attackAnimations;
	
}
