using UnityEngine;

/// <summary>
/// Plays an AnimationSoundSerialized the way Footsteps plays its clips: on an AudioSource through
/// Sound Manager, or, at a position, as a one-shot capped with the other game sounds.
/// </summary>
public static class CharacterSounds {

	public static void playCustomSound(AnimationSoundSerialized sound, Vector3 position)
	{
		// Shares GAMESounds.CAPPED_ID with footsteps and pickups, so crowds of NPC sounds are
		// limited together with them.
		SoundManager.PlayCappedSFX
		(
			SoundManager.LoadFromGroup(sound.groupName),
			GAMESounds.CAPPED_ID,
			SoundManager.GetVolumeSFX() * sound.volume,
			SoundManager.GetPitchSFX(),
			position
		);
	}

	public static void playCustomSound(AnimationSoundSerialized sound, AudioSource source)
	{
		playOnSource(sound, source, false);
	}

	/// <summary>
	/// Plays on the object's own AudioSource, adding one when it has none, so the sound lives on
	/// that object and stops with it.
	/// </summary>
	public static void playCustomSound(AnimationSoundSerialized sound, GameObject target)
	{
		playOnSource(sound, getSource(target), false);
	}

	public static void playCustomSoundLoop(AnimationSoundSerialized sound, AudioSource source)
	{
		playOnSource(sound, source, true);
	}

	public static void playCustomSoundLoop(AnimationSoundSerialized sound, GameObject target)
	{
		playOnSource(sound, getSource(target), true);
	}

	private static void playOnSource(AnimationSoundSerialized sound, AudioSource source, bool loop)
	{
		SoundManager.PlaySFX
		(
			source,
			SoundManager.LoadFromGroup(sound.groupName),
			loop,
			0f,					//delay
			sound.volume,
			float.MaxValue,		//length
			null,				//callback
			SoundDuckingSetting.DoNotDuck
		);
	}

	private static AudioSource getSource(GameObject target)
	{
		AudioSource source = target.GetComponent<AudioSource>();
		if (source == null)
		{
			source = target.AddComponent<AudioSource>();
		}
		return source;
	}
}
