/*
 * Clap, hit and bark methods each play their configured sound. They use an AudioSource when one is
 * assigned or attached, otherwise the object's position, and skip a null sound.
 */
using UnityEngine;

public class NPCAnimationSound : MonoBehaviour
{
	public AnimationSoundSerialized clapSound;
	public AnimationSoundSerialized hitSound;
	public AnimationSoundSerialized barkSound;
	public AudioSource audioSource_;
	
	private Transform transform_;
	
	/// <summary>
	/// Caches the transform for the positional fallback; the play methods depend on this having
	/// run.
	/// </summary>
	private void Start()
	{
		transform_ = transform;
		
		if (audioSource_ == null)
			audioSource_ = audio;
	}
	
	public void playClapSound()
	{
		if (clapSound == null) return;
		
		if (audioSource_ != null)
		{
			CharacterSounds.playCustomSound(clapSound, audioSource_);
		}
		else
		{
			CharacterSounds.playCustomSound(clapSound, transform_.position);
		}
	}
	
	public void playHitSound()
	{
		if (hitSound == null) return;
		
		if (audioSource_ != null)
		{
			CharacterSounds.playCustomSound(hitSound, audioSource_);
		}
		else
		{
			CharacterSounds.playCustomSound(hitSound, transform_.position);
		}
	}

	public void playBarkSound()
	{
		// Bark alone is also skipped while this component is disabled.
		if (barkSound == null || !enabled) return;
		
		if (audioSource_ != null)
		{
			CharacterSounds.playCustomSound(barkSound, audioSource_);
		}
		else
		{
			CharacterSounds.playCustomSound(barkSound, transform_.position);
		}
	}
}
