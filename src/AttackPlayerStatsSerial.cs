using UnityEngine;

/// <summary>
/// Attack stats of a character as set in the inspector: reach, push force, radius of the hit
/// sphere and whether the attack plays a sound. The capitalized properties are how brainCloud
/// values come in: they clamp to the CharacterClampedData weapon limits.
/// </summary>
[System.Serializable]
public class AttackPlayerStatsSerial {

	public float range;
	public float force;
	public float attackSphereRadius;
	public bool playAttackSound;

	public float Range {
		get { return range; }
		set { range = Mathf.Clamp(value, CharacterClampedData.minRange, CharacterClampedData.maxRange); }
	}

	public float Force {
		get { return force; }
		set { force = Mathf.Clamp(value, CharacterClampedData.minForce, CharacterClampedData.maxForce); }
	}

	public float AttackSphereRadius {
		get { return attackSphereRadius; }
		set { attackSphereRadius = Mathf.Clamp(value, CharacterClampedData.minAttackRadius, CharacterClampedData.maxAttackRadius); }
	}

	public bool PlayAttackSound {
		get { return playAttackSound; }
		set { playAttackSound = value; }
	}
}
