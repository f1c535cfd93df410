/*
 * Shows a floating "+N" for gold and gems that fades out while it rises. A singleton is placed at
 * a resources anchor in Start. Its public show methods set a label's text and replay a one-second
 * fade from full opacity together with a 60-unit upward move.
 */
using UnityEngine;

public class ResourcesAddGUI : MonoBehaviour {
	
	[System.Serializable]
	public class GUIElements {
		public UILabel ResourcesGemsAddedLabel;
		public UILabel ResourcesGoldAddedLabel;

		public TweenAlpha ResourcesGoldAddedAlpha;
		public TweenPosition ResourcesGoldAddedPosition;
		
		public TweenAlpha ResourcesGemsAddedAlpha;
		public TweenPosition ResourcesGemsAddedPosition;
	}
	
	public  GUIElements elements;
	
	/// <summary>
	/// Assigned in Start, so Instance is null until this object's first frame, and the last object
	/// to run Start wins.
	/// </summary>
	private static ResourcesAddGUI instance;
	public static ResourcesAddGUI Instance
	{
		get{return instance;}
	}
	// Use this for initialization
	void Start () 
	{
		instance = this;

		anchorPosition();
	}
	
	void anchorPosition()
	{
		// Uses the anchor's position when one exists in the scene; otherwise it halves
		// MissionGUISpawner.getAnchor() and adds (-80,300,0), so an anchor of (800,600,0) gives
		// (320,600,0).
		ResourcesAnchor anchor = FindObjectOfType<ResourcesAnchor>();
		if(anchor)
		{
			this.transform.localPosition = anchor.returnRealPosition();
		}
		else
		{
			this.transform.localPosition = MissionGUISpawner.getAnchor()/2f+new Vector3(-80,300,0);
		}
	}
	
	public void showGoldAdded(int added)
	{
		// Returns quietly when no label is wired; the tween references must be set whenever the
		// label is.
		if (elements.ResourcesGoldAddedLabel == null)
			return;
		// For example, added = 25 shows "+25".
		elements.ResourcesGoldAddedLabel.text = "+" +  added;
		
		animateGoldAddedLabel();
	}
	
	public void showGemsAdded(int added)
	{
		if (elements.ResourcesGemsAddedLabel == null)
			return;
		elements.ResourcesGemsAddedLabel.text =  "+" + added;

		animateGemAddedLabel();
	}
	
	void animateGoldAddedLabel()
	{
		// Resetting first makes a second gain restart the fade from full opacity instead of
		// continuing the running one.
		elements.ResourcesGoldAddedAlpha.ResetToBeginning();
		elements.ResourcesGoldAddedAlpha.from = 1.0f;
		elements.ResourcesGoldAddedAlpha.to = 0.0f;
		elements.ResourcesGoldAddedAlpha.duration = 1f;
		elements.ResourcesGoldAddedAlpha.PlayForward();
		
		elements.ResourcesGoldAddedPosition.ResetToBeginning();
		elements.ResourcesGoldAddedPosition.from = Vector3.zero;
		// Rises 60 units in local space over the same second as the fade.
		elements.ResourcesGoldAddedPosition.to = new Vector3(0.0f, 60.0f, 0.0f);
		elements.ResourcesGoldAddedPosition.duration = 1f;
		elements.ResourcesGoldAddedPosition.PlayForward();
	}
	
	void animateGemAddedLabel()
	{
		elements.ResourcesGemsAddedAlpha.ResetToBeginning();
		elements.ResourcesGemsAddedAlpha.from = 1.0f;
		elements.ResourcesGemsAddedAlpha.to = 0.0f;
		elements.ResourcesGemsAddedAlpha.duration = 1f;
		elements.ResourcesGemsAddedAlpha.PlayForward();
		
		elements.ResourcesGemsAddedPosition.ResetToBeginning();
		elements.ResourcesGemsAddedPosition.from = Vector3.zero;
		elements.ResourcesGemsAddedPosition.to = new Vector3(0.0f, 60.0f, 0.0f);
		elements.ResourcesGemsAddedPosition.duration = 1f;
		elements.ResourcesGemsAddedPosition.PlayForward();
	}
}
