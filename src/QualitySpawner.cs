/*
 * Deactivates objectToDisable when the quality level is below minimumQualityLevel; it never
 * reactivates it.
 */
using UnityEngine;

public class QualitySpawner : MonoBehaviour {
	
	public GameObject objectToDisable;
	
	public int minimumQualityLevel;
	
	// Use this for initialization
	void Start () {
		if(QualityController.Instance.QualityLevel < minimumQualityLevel && objectToDisable != null)
		{
			objectToDisable.SetActive(false);
		}
	}
}
