/*
 * Enables the SimpleRotate, assigned or found on this object, only when the quality level is at
 * least requiredLevelToRotate, and disables it otherwise. If none is found, it does nothing.
 */
using UnityEngine;

public class QualityRotationEnabler : MonoBehaviour {

	public SimpleRotate rotateToDisable;
	public int requiredLevelToRotate;

	// Use this for initialization
	void Start () {
		if( rotateToDisable == null )
		{
			rotateToDisable = gameObject.GetComponent<SimpleRotate>();
			if( rotateToDisable == null )
			{
				return;
			}
		}

		if(QualityController.Instance.QualityLevel < requiredLevelToRotate)
		{
			rotateToDisable.enabled = false;
			
		}else{
			rotateToDisable.enabled = true;
		}
	}
}
