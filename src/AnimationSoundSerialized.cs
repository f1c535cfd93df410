using UnityEngine;

/// <summary>
/// A sound set in the inspector for an animation event or a trigger, played by CharacterSounds.
/// The clip is picked from the Sound Manager group named groupName, as the footsteps are.
/// </summary>
[System.Serializable]
public class AnimationSoundSerialized {

	public string groupName;

	/// <summary>
	/// Multiplies the clip's volume; a sound played at a position is also scaled by the SFX volume.
	/// </summary>
	public float volume = 1f;
}
