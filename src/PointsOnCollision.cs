using UnityEngine;

/// <summary>
/// A prop that scores when it crashes rather than when it is moved: a hit from an object on a layer
/// of instantPointsMask crashes it at once; a hit from a layer of conditionalPointsMask crashes it
/// when the prop moves at minVelocityToConditionalPoints or faster. A crash plays crashSound (or
/// the default crash sound) at the given volume and scores PointsForMess, once until
/// restartAddedPoints. NetworkPointsOnCollision derives from it to score only for the player who
/// hit it.
/// </summary>
public class PointsOnCollision : Points {

	const string DEFAULT_CRASH_SOUND = "crash";

	public LayerMask instantPointsMask;
	public LayerMask conditionalPointsMask;
	public float minVelocityToConditionalPoints = 2f;
	public AudioClip crashSound;
	public bool useDefaulSoundOnCrashIfNone = true;

	bool crashed;

	protected override void OnCollisionEnter(Collision col)
	{
		if (crashed) {
			return;
		}
		int layer = 1 << col.transform.gameObject.layer;
		float speed = rigidbody != null ? rigidbody.velocity.magnitude : 0f;
		if ((layer & instantPointsMask.value) != 0 ||
			((layer & conditionalPointsMask.value) != 0 && speed >= minVelocityToConditionalPoints)) {
			crashObject(maxVolumeSpeed > 0f ? Mathf.Clamp(speed / maxVolumeSpeed, 0f, 1f) : 1f);
		}
	}

	public virtual void crashObject(float vol)
	{
		crashObjectWithoutAddingPoints(vol);
		sendPointsInfo();
	}

	public void crashObjectWithoutAddingPoints(float vol)
	{
		crashed = true;
		if (crashSound != null) {
			SoundManager.PlayCappedSFX(crashSound, GAMESounds.CAPPED_ID, SoundManager.GetVolumeSFX() * vol, SoundManager.GetPitchSFX(), transform.position);
		} else if (useDefaulSoundOnCrashIfNone) {
			SoundManager.PlayCappedSFX(DEFAULT_CRASH_SOUND, GAMESounds.CAPPED_ID, SoundManager.GetVolumeSFX() * vol, SoundManager.GetPitchSFX(), transform.position);
		}
	}

	/// <summary>
	/// The prop can crash and score again.
	/// </summary>
	public new void restartAddedPoints()
	{
		base.restartAddedPoints();
		crashed = false;
	}
}
