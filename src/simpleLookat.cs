/*
 * Turns this object to face target every frame, after all Update calls.
 */
using UnityEngine;

public class simpleLookat : MonoBehaviour
{
	public Transform target;

	private void LateUpdate()
	{
		base.transform.LookAt(this.target);
	}
}
