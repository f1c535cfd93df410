/*
 * Plays a footstep sound picked by ground type, either through a chosen AudioSource or as a capped
 * sound at this object's position. Start caches the transform and a fallback source, and
 * playFootstepSound relies on that having run.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour
{
	public enum GroundType
	{
		Floor,
		Grass,
		Ground
	}
	
	public GroundType groundType;

	private Transform _transform;

	public bool useAudioSource = false;
	public AudioSource audioSource_;
	public float volume = 1f;

	private void Start()
	{
		_transform = transform;
		
		if (audioSource_ == null)
			audioSource_ = audio;
	}
	
	public void playFootstepSound()
	{
		// Floor is the default group, and only Grass and Ground replace it.
		string groupName = GAMESounds.footstepsFloorGroup;

		if (groundType == GroundType.Grass)
		{
			groupName = GAMESounds.footstepsGrassGroup;

		}else if (groundType == GroundType.Ground)
		{
			groupName = GAMESounds.footstepsGroundGroup;
		}

		// The own source is used only when it exists and useAudioSource is set. Otherwise the
		// capped path scales the global SFX volume by volume and plays under the shared CAPPED_ID.
		if (audioSource_ != null && useAudioSource)
		{
			SoundManager.PlaySFX
			(
				audioSource_, //source
				SoundManager.LoadFromGroup(groupName),//clip
				false, 	//loop
				0f, 	//delay
				volume,		//volume
				float.MaxValue, 				//length
				null, 	//callback
				SoundDuckingSetting.DoNotDuck
			);
		}
		else
		{
			SoundManager.PlayCappedSFX
			(
				SoundManager.LoadFromGroup(groupName),
				GAMESounds.CAPPED_ID,
				SoundManager.GetVolumeSFX() * volume,
				SoundManager.GetPitchSFX(),
				_transform.position
			);
		}
			
	}
}
