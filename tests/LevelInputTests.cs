using UnityEngine;
using Xunit;

/// <summary>Touch and the wireless controller in a level, as the level scene joins them to its InputController.</summary>
public class LevelInputTests
{
	static Vector3 At()
	{
		return GameObject.Find("Player").transform.position;
	}

	static MoveState.moveState State
	{
		get { return MoveState.Instance.currentMoveState; }
	}

	[Fact]
	public void TouchInALevelMovesAndDoubleJumpsOutsideTheJoystickZone()
	{
		Game.PlayHouse();
		Assert.Same(GameObject.Find("GuiBindings").GetComponent<GuiBindings>().inputController, Object.FindObjectOfType<TouchBindings>().inputController);
		Vector3 start = At();
		Commands.Run("touch joystick 0 1");
		Assert.NotEqual(start, At());

		GameObject.Find("GuiBindings").SendMessage("jumpPressed");
		Commands.Run("touch doubletap 100 100");
		Assert.Equal(MoveState.moveState.Jump, State);
		Commands.Run("touch doubletap 800 500");
		Assert.Equal(MoveState.moveState.DoubleJump, State);

		// A tap casts its ray from the main camera; the engine's rays hit nothing, so it finds no activator.
		Commands.Run("touch tap 800 500");
		Assert.False(GameState.Instance.timeChallengeStarting);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ControllerStickHeldMovesInALevel()
	{
		Game.PlayHouse();
		Vector3 start = At();
		// The first frame past the dead zone only starts the move; held on, the stick moves the player.
		Commands.Run("key \"Axis 1\" 1");
		Assert.Equal(start, At());
		Commands.Run("key \"Axis 1\" 1");
		Assert.True(At().x > start.x);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ControllerConfirmAndBackPressTheShownPopupsButtonsElseConfirmJumps()
	{
		Game.PlayHouse();
		GameObject.Find("TimeChallengeActivator").SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
		Engine.Run(1.1f);
		Commands.Run("key Joystick1Button0");
		Assert.True(GameState.Instance.timeChallengeStarting);
		Engine.Run(3.5f);
		Assert.True(GameState.Instance.timeChallenge);

		GameObject.Find("GuiBindings").SendMessage("pausePressed");
		Engine.Run(1.1f);
		Commands.Run("key Joystick1Button3");
		Assert.False(GameState.Instance.pausedGame);
		Engine.Run(1.1f);

		// With no popup showing, its hidden buttons take no press: confirm jumps.
		Commands.Run("key Joystick1Button0");
		Assert.Equal(MoveState.moveState.Jump, State);
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
