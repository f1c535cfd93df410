// Stand-in for Sound Manager Pro (antilunchbox): nothing is heard; each sound played logs one line "[sound] NAME" (none while effects are muted).
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager instance;

	public float volumeSFX = 1f;
	public float pitchSFX = 1f;
	bool mutedSFX;

	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("SoundManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SoundManager>();
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	public static void PlaySFX(string clipName, bool looping = false, float delay = 0f, float volume = 1f, float pitch = 1f, Vector3 location = default(Vector3), Action runOnEndFunction = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck)
	{
		play(clipName);
	}

	public static void PlaySFX(AudioSource source, AudioClip clip, bool looping, float delay, float volume, float length, Action runOnEndFunction, SoundDuckingSetting duckingSetting)
	{
		source.clip = clip;
		source.Play();
		play(clip.name);
	}

	// cappedID names a shared limit on how many of its sounds sound at once; with nothing heard there is nothing to cap.
	public static void PlayCappedSFX(string clipName, string cappedID, float volume, float pitch, Vector3 location = default(Vector3))
	{
		play(clipName);
	}

	public static void PlayCappedSFX(AudioClip clip, string cappedID, float volume, float pitch, Vector3 location = default(Vector3))
	{
		play(clip.name);
	}

	// A group holds several clips to pick from; here the clip is a blank placeholder named after the group.
	public static AudioClip LoadFromGroup(string groupName)
	{
		return new AudioClip { name = groupName };
	}

	public static void MuteSFX(bool mute)
	{
		Instance.mutedSFX = mute;
	}

	public static void SetPitch(float pitch)
	{
		Instance.pitchSFX = pitch;
	}

	public static float GetPitchSFX()
	{
		return Instance.pitchSFX;
	}

	public static float GetVolumeSFX()
	{
		return Instance.volumeSFX;
	}

	// No music is played through the manager here, so there is none to stop.
	public static void StopMusic()
	{
	}

	static void play(string name)
	{
		if (!Instance.mutedSFX)
			Debug.Log("[sound] " + name);
	}
}
