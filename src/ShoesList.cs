using UnityEngine;

/// <summary>
/// The four points of a character where its shoes go.
/// </summary>
public class ShoesList : MonoBehaviour {

	public Transform frontLeft;
	public Transform frontRight;
	public Transform backLeft;
	public Transform backRight;
}
