using UnityEngine;

/// <summary>
/// Sits on a character prefab: the grips that items attach to, the renderer that takes the
/// character's material, the camera set-up and the walking and attack stats that
/// MainCharacterInitializer copies from the character's CharacterData.
/// </summary>
public class CharacterStats : MonoBehaviour {

	[System.Serializable]
	public class WalkingStats {
		public WalkingStatsSerializable data;
	}

	[System.Serializable]
	public class AttackStats {
		public AttackPlayerStatsSerial stats;
	}

	public Transform hatGrip;
	public Transform collarGrip;
	public Transform glassesGrip;

	public Transform shoesFrontLeft;
	public Transform shoesFrontRight;
	public Transform shoesBackLeft;
	public Transform shoesBackRight;

	public Renderer characterRenderer;

	/// <summary>
	/// How far the following camera stays from the character.
	/// </summary>
	public float cameraDistance = 3f;
	/// <summary>
	/// How high above the character's feet the camera looks.
	/// </summary>
	public float lookatHeight = 0.5f;

	public WalkingStats walkStats;
	public AttackStats attackStats;
}
