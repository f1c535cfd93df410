/*
 * Polls the keyboard and input axes each frame and passes the results to InputController. It sends
 * a move vector on every frame with axis input and a single endMove on the first frame without
 * any. Jumps use the same double-jump timing as the GUI buttons, and H triggers an attack.
 */
using UnityEngine;

public class KeyboardInputReceiver : MonoBehaviour {
	public InputController inputController;
	public bool moveEnabled = true;
	public bool jumpEnabled = true;
	public bool attackEnabled = true;
	public bool pauseEnabled = true;
	public bool doubleJumpEnabled = true;
	float moveUp;
	float moveLeft;
	bool wasMovingPreviousFrame;
	float halfSqrt2;
	public float doubleJumpTime = 0.3f;
	float lastJumpTime = -50;
	public string verticalMainAxis= "VerticalMain";
	public string horizontalMainAxis= "HorizontalMain";
	// Use this for initialization
	void Start () {
		halfSqrt2 = Mathf.Sqrt (2) / 2;
		wasMovingPreviousFrame = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (moveEnabled) {
			moveUp = 0f;
			moveLeft = 0f;
			moveUp = Input.GetAxis (verticalMainAxis);
			moveLeft = Input.GetAxis (horizontalMainAxis);
			if (moveUp != 0 || moveLeft != 0) {
				// Scaling by √2/2 keeps diagonals from moving faster: axes (1,1) become about
				// (0.707,0.707), with length 1. Any two non-zero values are scaled this way, so
				// (0.5,1) ends up with a length of about 0.79.
				if (moveUp != 0 && moveLeft != 0) {
					inputController.move (new Vector2 (moveLeft, moveUp) * halfSqrt2);
				} else {
					inputController.move (new Vector2 (moveLeft, moveUp));
				}
				wasMovingPreviousFrame = true;
			} else {
				// endMove is sent only once per stop, on the first frame after movement ends.
				if (wasMovingPreviousFrame) {
					inputController.endMove (Vector2.zero);
				}
				wasMovingPreviousFrame = false;
			}
		}
		if (jumpEnabled && Input.GetButtonDown ("Jump")) {
			
			if (doubleJumpEnabled) {
				float timeNow = Time.time;
				
				// A second press less than doubleJumpTime after a single jump double-jumps and
				// resets lastJumpTime, so a third quick press becomes a single jump again.
				if (timeNow - lastJumpTime < doubleJumpTime) {
					inputController.doubleJump ();
					lastJumpTime = -50;
				} else {
					lastJumpTime =timeNow;
					inputController.jump ();
				}
			} else {
				inputController.jump ();
			}
		}

		if (attackEnabled && Input.GetKeyDown(KeyCode.H)) {

						inputController.attack1 ();
				}
		if (pauseEnabled && Input.GetButtonDown("Pause")) {
		}
	}
}
