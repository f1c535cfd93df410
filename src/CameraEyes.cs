/*
 * Calls openEyes or closeEyes on every EyeWink in the list; when the list itself is null, both
 * calls do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraEyes : MonoBehaviour {
	
	public List<EyeWink> eyes;
	
	public void openEyes (){
		if(eyes != null){
			foreach (EyeWink item in eyes) {
				item.openEyes();
			}
		}
	}
	
	public void closeEyes (){
		if(eyes != null){
			foreach (EyeWink item in eyes) {
				item.closeEyes();
			}
		}
	}
}
