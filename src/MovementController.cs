using UnityEngine;

/// <summary>
/// Moves the player's character and its third-person camera from the input. There is no physics
/// engine, so the character's transform is moved directly: RUN_SPEED * Time.deltaTime for each
/// move call, and jumps fly up with JUMP_SPEED and fall back under gravity in Update. The
/// character's animations go through its AnimationManager, when it has one.
/// </summary>
public class MovementController : MonoBehaviour {

	/// <summary>
	/// Unity's default gravity, in units per second squared.
	/// </summary>
	const float GRAVITY = 9.81f;

	const float DEG_TO_RAD = (float)System.Math.PI / 180f;

	/// <summary>
	/// Holds the cameras that follow the player.
	/// </summary>
	[System.Serializable]
	public class CameraController {
		public ThirdPersonCamera camera3Person;
	}

	/// <summary>
	/// A camera orbiting the player at the character's camera distance, looking at a point
	/// lookatHeight above the character's feet. Swipes turn it around the player (yaw) and tilt
	/// it (pitch).
	/// </summary>
	[System.Serializable]
	public class ThirdPersonCamera {
		public Transform camTransform;
		/// <summary>
		/// Degrees turned per unit of swipe or stick.
		/// </summary>
		public float rotateSpeed = 0.3f;
		public float minPitch = -10f;
		public float maxPitch = 60f;
		public float yaw = 0f;
		public float pitch = 15f;
		public float distance = 3f;
		public float lookatHeight = 0.5f;
		public bool isRotating;

		public void rotate(Vector2 delta)
		{
			isRotating = true;
			yaw += delta.x * rotateSpeed;
			pitch = Mathf.Clamp(pitch - delta.y * rotateSpeed, minPitch, maxPitch);
		}

		/// <summary>
		/// A joystick direction turned into a ground direction as seen from the camera: up is away
		/// from the camera, right is to its right. Not normalized.
		/// </summary>
		public Vector3 groundDirection(Vector2 input)
		{
			float rad = yaw * DEG_TO_RAD;
			float sin = (float)System.Math.Sin(rad);
			float cos = (float)System.Math.Cos(rad);
			Vector3 forward = new Vector3(sin, 0f, cos);
			Vector3 right = new Vector3(cos, 0f, -sin);
			return right * input.x + forward * input.y;
		}

		public void follow(Transform target)
		{
			if (camTransform == null || target == null) {
				return;
			}
			float yawRad = yaw * DEG_TO_RAD;
			float pitchRad = pitch * DEG_TO_RAD;
			float horizontal = distance * (float)System.Math.Cos(pitchRad);
			Vector3 lookPoint = target.position + new Vector3(0f, lookatHeight, 0f);
			Vector3 offset = new Vector3(-horizontal * (float)System.Math.Sin(yawRad), distance * (float)System.Math.Sin(pitchRad), -horizontal * (float)System.Math.Cos(yawRad));
			camTransform.position = lookPoint + offset;
			camTransform.LookAt(lookPoint);
		}
	}

	public CameraController camController;

	Transform playerTransform;
	CharacterStats playerStats;
	AnimationManager animationManager;

	float verticalSpeed;
	float groundHeight;

	/// <summary>
	/// With no camera given in the scene, the main camera is the one that follows the player.
	/// </summary>
	void Awake()
	{
		if (camController.camera3Person.camTransform == null) {
			GameObject cam = GameObject.FindWithTag("MainCamera");
			if (cam != null) {
				camController.camera3Person.camTransform = cam.transform;
			}
		}
	}

	public void setPlayerObject(GameObject go)
	{
		playerTransform = go.transform;
		playerStats = go.GetComponent<CharacterStats>();
		animationManager = go.GetComponent<AnimationManager>();
		groundHeight = playerTransform.position.y;
		verticalSpeed = 0f;

		// The camera starts behind the character, at the character's distance and look-at height.
		Vector3 facing = forwardOf(playerTransform.rotation);
		camController.camera3Person.yaw = (float)System.Math.Atan2(facing.x, facing.z) / DEG_TO_RAD;
		camController.camera3Person.distance = playerStats.cameraDistance;
		camController.camera3Person.lookatHeight = playerStats.lookatHeight;
		camController.camera3Person.follow(playerTransform);
	}

	/// <summary>
	/// The player steers only while movement is on, no cinematic plays and the character is on
	/// the ground or in a jump (not held by an interaction).
	/// </summary>
	bool canMove()
	{
		if (playerTransform == null || !MoveState.Instance.isMoving || GameState.Instance.cinematicAcive) {
			return false;
		}
		MoveState.moveState state = MoveState.Instance.currentMoveState;
		return state == MoveState.moveState.Walk || state == MoveState.moveState.Jump || state == MoveState.moveState.DoubleJump;
	}

	/// <summary>
	/// One step of movement for one frame of held input: the character faces the direction and
	/// moves RUN_SPEED times the stick's deflection (at most 1) per second.
	/// </summary>
	public void tryToMove(Vector2 moveDirection)
	{
		if (!canMove()) {
			return;
		}
		Vector3 direction = camController.camera3Person.groundDirection(moveDirection);
		float amount = Mathf.Clamp(direction.magnitude, 0f, 1f);
		if (amount <= 0f) {
			return;
		}
		float maxSpeed = playerStats.walkStats.data.RUN_SPEED;
		float currentSpeed = maxSpeed * amount;
		direction = direction / direction.magnitude;

		playerTransform.position = playerTransform.position + direction * currentSpeed * Time.deltaTime;
		playerTransform.rotation = Quaternion.LookRotation(direction);

		if (animationManager != null && MoveState.Instance.currentMoveState == MoveState.moveState.Walk) {
			// Light deflection walks, a full one runs.
			if (amount < 0.5f) {
				animationManager.playWalkAnimation(currentSpeed, maxSpeed);
			} else {
				animationManager.playRunAnimation(currentSpeed, maxSpeed);
			}
		}
	}

	public void endMove(Vector2 moveDirection)
	{
		if (animationManager != null && MoveState.Instance.currentMoveState == MoveState.moveState.Walk) {
			animationManager.playIdleAnimation();
		}
	}

	public void tryToJump()
	{
		if (!canMove() || MoveState.Instance.currentMoveState != MoveState.moveState.Walk) {
			return;
		}
		groundHeight = playerTransform.position.y;
		verticalSpeed = playerStats.walkStats.data.JUMP_SPEED;
		MoveState.Instance.currentMoveState = MoveState.moveState.Jump;
		if (animationManager != null) {
			animationManager.playJumpAnimation();
		}
	}

	/// <summary>
	/// A second push in the air, allowed once per jump.
	/// </summary>
	public void tryToDoubleJump()
	{
		if (!canMove() || MoveState.Instance.currentMoveState != MoveState.moveState.Jump) {
			return;
		}
		verticalSpeed = playerStats.walkStats.data.JUMP_SPEED;
		MoveState.Instance.currentMoveState = MoveState.moveState.DoubleJump;
		if (animationManager != null) {
			animationManager.playJumpAnimation();
		}
	}

	/// <summary>
	/// Ends a falling jump where the character is now; CollisionHandler calls it when the
	/// character hits something, and Update when it is back at the height it jumped from. A
	/// character still going up keeps flying.
	/// </summary>
	public void land()
	{
		MoveState.moveState state = MoveState.Instance.currentMoveState;
		if ((state != MoveState.moveState.Jump && state != MoveState.moveState.DoubleJump) || verticalSpeed > 0f) {
			return;
		}
		verticalSpeed = 0f;
		groundHeight = playerTransform.position.y;
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
		if (animationManager != null) {
			animationManager.playJumpEndAnimation();
		}
	}

	/// <summary>
	/// The character swipes forward: every rigidbody within the attack sphere (attackSphereRadius
	/// around the point range ahead of the character) is pushed away from the character with the
	/// attack force.
	/// </summary>
	public void attack()
	{
		if (!canMove()) {
			return;
		}
		if (animationManager != null) {
			animationManager.playAttackAnimation();
		}

		AttackPlayerStatsSerial stats = playerStats.attackStats.stats;
		float range = stats.range;
		float radius = stats.attackSphereRadius;
		Vector3 forward = forwardOf(playerTransform.rotation);
		Vector3 center = playerTransform.position + forward * range;

		foreach (Rigidbody body in FindObjectsOfType<Rigidbody>()) {
			if (body.transform.IsChildOf(playerTransform)) {
				continue;
			}
			if ((body.transform.position - center).magnitude <= radius) {
				Vector3 push = body.transform.position - playerTransform.position;
				if (push.sqrMagnitude <= 0f) {
					push = forward;
				}
				body.AddForce(push / push.magnitude * stats.force);
			}
		}
	}

	/// <summary>
	/// The direction the rotation turns the z axis to (the character's facing).
	/// </summary>
	static Vector3 forwardOf(Quaternion q)
	{
		return new Vector3(2f * (q.x * q.z + q.w * q.y), 2f * (q.y * q.z - q.w * q.x), 1f - 2f * (q.x * q.x + q.y * q.y));
	}

	public void rotateCamera(Vector2 moveDirection)
	{
		camController.camera3Person.rotate(moveDirection);
	}

	/// <summary>
	/// The swipe or stick is released: the camera keeps the angle it reached.
	/// </summary>
	public void endCameraRotation(Vector2 moveDirection)
	{
		camController.camera3Person.isRotating = false;
	}

	/// <summary>
	/// The flight of a jump: up with the jump speed, slowed and brought back down by gravity,
	/// landing at the height it started from.
	/// </summary>
	void Update()
	{
		if (playerTransform == null) {
			return;
		}
		MoveState.moveState state = MoveState.Instance.currentMoveState;
		if (state != MoveState.moveState.Jump && state != MoveState.moveState.DoubleJump) {
			return;
		}
		float dt = Time.deltaTime;
		verticalSpeed -= GRAVITY * dt;
		Vector3 position = playerTransform.position;
		position.y += verticalSpeed * dt;
		if (position.y <= groundHeight && verticalSpeed < 0f) {
			position.y = groundHeight;
			playerTransform.position = position;
			land();
			return;
		}
		playerTransform.position = position;
	}

	void LateUpdate()
	{
		camController.camera3Person.follow(playerTransform);
	}
}
