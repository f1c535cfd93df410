/*
 * Draws a debug button that asks AdvancedAds to try showing an ad.
 */
using UnityEngine;

public class StartExample : MonoBehaviour {


		private void OnGUI()
		{
			
			if(GUI.Button(new Rect(400, 200, 150, 50), "show ad")){
				AdvancedAds.Instance.showAd();
			}			
		}
}
