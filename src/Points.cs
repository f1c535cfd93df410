using UnityEngine;

/// <summary>
/// A messable object of the level. Something hitting it makes its sound (louder the faster it
/// moves, not more often than timeBetweenSounds) and, once it has been moved at least
/// messDistance from where it stood, it scores its PointsForMess, once until restartAddedPoints.
/// NetworkPoints derives from it to score only for the player who hit it.
/// </summary>
public class Points : MonoBehaviour {

	public int PointsForMess = 10;
	public AudioClip soundOnCollision;
	public float messDistance = 0.5f;
	public float timeBetweenSounds = 0.5f;
	/// <summary>
	/// Speed at which the collision sound plays at full volume.
	/// </summary>
	public float maxVolumeSpeed = 5f;
	/// <summary>
	/// Colour of the points label.
	/// </summary>
	public Color color = Color.white;
	/// <summary>
	/// Localization key of the name in the points label; empty uses the object's name.
	/// </summary>
	public string displayName;
	/// <summary>
	/// The label names the object's grandparent, for a part of a bigger object.
	/// </summary>
	public bool displayGrandparent;

	Vector3 startPosition;
	bool checkingMess;
	bool pointsAdded;
	float lastSoundTime = -1000f;

	protected void Awake()
	{
		restartCheckMess();
	}

	/// <summary>
	/// A hit starts watching how far the object gets from where it stood.
	/// </summary>
	protected virtual void OnCollisionEnter(Collision col)
	{
		playCollisionSound();

		if (!pointsAdded) {
			checkingMess = true;
			checkMess();
		}
	}

	void Update()
	{
		if (checkingMess) {
			checkMess();
		}
	}

	void checkMess()
	{
		if ((transform.position - startPosition).magnitude >= messDistance) {
			checkingMess = false;
			pointsAdded = true;
			sendPointsInfo();
		}
	}

	void playCollisionSound()
	{
		if (soundOnCollision == null || Time.time - lastSoundTime < timeBetweenSounds) {
			return;
		}
		lastSoundTime = Time.time;

		float speed = rigidbody != null ? rigidbody.velocity.magnitude : maxVolumeSpeed;
		float volume = maxVolumeSpeed > 0f ? Mathf.Clamp(speed / maxVolumeSpeed, 0f, 1f) : 1f;
		SoundManager.PlayCappedSFX(soundOnCollision, GAMESounds.CAPPED_ID, SoundManager.GetVolumeSFX() * volume, SoundManager.GetPitchSFX(), transform.position);
	}

	public virtual void sendPointsInfo()
	{
		PointController.Instance.addPoints(PointsForMess, labelName(), color);
	}

	string labelName()
	{
		if (displayGrandparent && transform.parent != null && transform.parent.parent != null) {
			return transform.parent.parent.name;
		}
		if (displayName != null && displayName != string.Empty) {
			return Localization.Get(displayName);
		}
		return gameObject.name;
	}

	/// <summary>
	/// The object can score again.
	/// </summary>
	public void restartAddedPoints()
	{
		pointsAdded = false;
	}

	/// <summary>
	/// Where the object stands now becomes its resting place, and watching stops until the next
	/// hit.
	/// </summary>
	public void restartCheckMess()
	{
		startPosition = transform.position;
		checkingMess = false;
	}
}
