using UnityEngine;

/// <summary>
/// The stat bars of the customization scene: the shown character's speed, jump and attack
/// force, each against the highest of all characters.
/// </summary>
public class CharacterStatsController : MonoBehaviour {

	public UISlider speed;
	public UISlider jump;
	public UISlider power;

	public void setStatsFromCharacter(CharacterData character)
	{
		float maxSpeed = 0f;
		float maxJump = 0f;
		float maxPower = 0f;
		foreach (CharacterData other in MainCharacters.Instance.characters)
		{
			maxSpeed = System.Math.Max(maxSpeed, other.stats.RUN_SPEED);
			maxJump = System.Math.Max(maxJump, other.stats.JUMP_SPEED);
			maxPower = System.Math.Max(maxPower, other.attackStats.force);
		}
		speed.value = character.stats.RUN_SPEED / maxSpeed;
		jump.value = character.stats.JUMP_SPEED / maxJump;
		power.value = character.attackStats.force / maxPower;
	}
}
