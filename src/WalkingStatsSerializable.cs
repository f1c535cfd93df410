using UnityEngine;

/// <summary>
/// Movement stats of a character as set in the inspector. The underscore properties are how
/// brainCloud values come in: they clamp to the CharacterClampedData limits, while the fields
/// themselves can still be written directly.
/// </summary>
[System.Serializable]
public class WalkingStatsSerializable {

	public float RUN_SPEED;
	public float ACCELERATION;
	public float JUMP_SPEED;
	public float ROTATE_SPEED;

	public float _RUN_SPEED {
		get { return RUN_SPEED; }
		set { RUN_SPEED = Mathf.Clamp(value, CharacterClampedData.minRunSpeed, CharacterClampedData.maxRunSpeed); }
	}

	public float _ACCELERATION {
		get { return ACCELERATION; }
		set { ACCELERATION = Mathf.Clamp(value, CharacterClampedData.minAcceleration, CharacterClampedData.maxAcceleration); }
	}

	public float _JUMP_SPEED {
		get { return JUMP_SPEED; }
		set { JUMP_SPEED = Mathf.Clamp(value, CharacterClampedData.minJumpSpeed, CharacterClampedData.maxJumpSpeed); }
	}

	public float _ROTATE_SPEED {
		get { return ROTATE_SPEED; }
		set { ROTATE_SPEED = Mathf.Clamp(value, CharacterClampedData.minRotateSpeed, CharacterClampedData.maxRotateSpeed); }
	}
}
