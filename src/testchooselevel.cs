/*
 * Component with empty Start and Update; it has no effect.
 */
using UnityEngine;

public class testChooseLevel : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
