using UnityEngine;

/// <summary>
/// The sounds of the pot interaction: a bottle hit and a bottle crash, played where the animation
/// event happens.
/// </summary>
public class PotInteractionController : MonoBehaviour {

	public AnimationSoundSerialized hitBottleSound;
	public AnimationSoundSerialized crashBottleSound;

	public void playSoundHitBottled(Vector3 position)
	{
		CharacterSounds.playCustomSound(hitBottleSound, position);
	}

	public void playSoundCrashBottle(Vector3 position)
	{
		CharacterSounds.playCustomSound(crashBottleSound, position);
	}
}
