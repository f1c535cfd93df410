/*
 * Holds a GameObject reference, but its Awake is empty, so it does nothing.
 */
using UnityEngine;

public class testInitializer : MonoBehaviour
{
	public GameObject toggleActive;

	private void Awake()
	{
	}
}
