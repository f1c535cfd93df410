/*
 * Plays one configured sound, looped or once, through an AudioSource or via the GameObject,
 * optionally on start after a delay. stopSound also cancels a pending delayed play.
 */
using UnityEngine;

public class PlaySimpleSound : MonoBehaviour
{
	public AudioSource audioSource_;
	public bool playLoop;
	public AnimationSoundSerialized sound;
	public float playDelay = 0f;
	
	public bool playOnStart = true;
	
	
	private void Start()
	{
		if (audioSource_ == null)
			audioSource_ = audio;
		
		if (playOnStart)
		{
			if (playDelay <= 0f)
			{
				playSound();
			}
			else
			{
				// Invoke calls by method name, so renaming playSound silently breaks the delayed
				// start.
				Invoke("playSound", playDelay);
			}
		}
	}
	
	public void playSound()
	{
		if (sound != null)
		{
			if (audioSource_ != null)
			{
				if (playLoop)
					CharacterSounds.playCustomSoundLoop(sound, audioSource_);
				else
					CharacterSounds.playCustomSound(sound, audioSource_);
			}
			else if (playLoop)
			{
				CharacterSounds.playCustomSoundLoop(sound, gameObject);
			}
			else
			{
				CharacterSounds.playCustomSound(sound, gameObject);
			}
		}
	}
	
	public void stopSound()
	{
		CancelInvoke();
		
		if (audioSource_ != null)
		{
			audioSource_.Stop();
		}
		else
		{
			// With no source, stopping destroys this whole GameObject.
			Destroy(gameObject);
		}
	}
}
