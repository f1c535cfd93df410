/*
 * Turns a trigger collider into a configurable event: when an object on a masked layer (and with
 * the given tag, if one is required) enters, it shows a text or tip, sends methodName to
 * callObject and optionally to the entering object, messages each receiver in otherObjectsToCall,
 * plays a sound, records completion in prefs, disables the collider and awards points. Awake reads
 * the saved completion state first, so isFirstTime decides whether a one-time trigger starts
 * disabled. The collider is switched by desactivate and activate, with Invoke used for delayed
 * re-enabling.
 */
using UnityEngine;
using System.Collections.Generic;

//
//		EventReceiverData
//

[System.Serializable]
public class EventReceiverData {

	/// <summary>
	/// CustomTrigger sends method to receiver and passes its own GameObject as the argument.
	/// </summary>
	public GameObject receiver;
	public string method;
	public GameObject sender;

}


//
//		CustomTrigger
//

public class CustomTrigger : MonoBehaviour {

	#region Variables
	
	//Text
	public string textWhenEntered;
	/// <summary>
	/// When true the text goes through showTip for tipDuration seconds; otherwise it is shown as a
	/// combo label in textColor.
	/// </summary>
	public bool tipInsteadOfText;
	public Color textColor = Color.white;
	public float tipDuration = 2f;

	//Activation and destruction
	public bool destroyCollider = true;
	/// <summary>
	/// Read only by desactivate, which then re-enables the collider timeToReactivate seconds after
	/// each deactivation.
	/// </summary>
	public bool reactivateColliderLater = false;
	public float timeToReactivate = 30f;
	
	//Call after trigger is entered
	public GameObject callObject;
	public string methodName;		
	public List<EventReceiverData> otherObjectsToCall;

	//Save in Prefs
	public bool saveInPrefs;
	/// <summary>
	/// A null or empty ID is replaced by the GameObject name in Awake; with isLevelExclusive the
	/// finished flag is stored per active level.
	/// </summary>
	public string prefsID;
	public bool isLevelExclusive = false;
	public bool isOneTime;
	/// <summary>
	/// Recomputed in Awake from the saved finished flag when saveInPrefs is on and changed nowhere
	/// else, so showTextOnce and isOneTime take effect only on a later load of the trigger.
	/// </summary>
	public bool isFirstTime = true;
	public bool showTextOnce = false;

	//Trigger entering
	public LayerMask triggerMask;
	public bool isTagRequired;
	public string tagIfRequired;
	public float activateDelayTime = 1f;

	//Points
	public int points;
	
	//Start conditional state
	public bool desactivateOnStart;
	
	//Object that entered the trigger
	GameObject objectThatTriggered;

	//Play sound on activate
	public bool playSound = false;
	public PlaySimpleSound simpleSoundToPlay;
	/// <summary>
	/// When true, methodName is also sent to the entering object itself.
	/// </summary>
	public bool callObjectThatTriggered;

	#endregion


	#region Awake

	/// <summary>
	/// isFirstTime must be resolved from prefs before the activation branch reads it;
	/// desactivateOnStart wins and switches the collider off without scheduling reactivation, while
	/// a finished one-time trigger goes through desactivate, which may schedule it.
	/// </summary>
	void Awake() {
	
		//Check prefs
		if (saveInPrefs) {
			if (prefsID == null || prefsID == string.Empty){
				prefsID = gameObject.name;
			}
			if (isLevelExclusive) {
				isFirstTime = !PrefsKeysInteractions.getInteractionFinished(prefsID, Levels.Instance.getActiveLevel());
			} else {
				isFirstTime = !PrefsKeysInteractions.getInteractionFinished(prefsID);
			}
		}
		
		//Assign sound component
		if (simpleSoundToPlay == null) {
			simpleSoundToPlay = gameObject.GetComponent<PlaySimpleSound>();
		}

		//Activation and desactivation
		if (desactivateOnStart) {
			collider.enabled = false;
		} else if (isOneTime && !isFirstTime) {
			desactivate();
		} else { 
			activate();
		}
	}
	#endregion


	void OnTriggerEnter(Collider col) {

		int layer = col.gameObject.layer;
		
		// Bit test against the mask: an object on layer 8 gives 1<<8 = 256, which passes only if
		// that bit is set in triggerMask.
		if ((1<<layer & triggerMask.value) != 0) {
			if ( isTagRequired && col.gameObject.tag != tagIfRequired ) {
				return;
			}
			
			// Stored first so the messages in processTriggerEntered can pass the entering object.
			setObjectEntered( col.gameObject );
			
			processTriggerEntered();
		}
	}
	
	public void setObjectEntered( GameObject go ) {
		objectThatTriggered = go;
	}
	
	/// <summary>
	/// Public so it can also be fired without a physical entry; objectThatTriggered then holds
	/// whatever setObjectEntered stored last, or null.
	/// </summary>
	public void processTriggerEntered() {
		//check if text is to be shown
		if (textWhenEntered != null && textWhenEntered != string.Empty) {
			if (!showTextOnce || isFirstTime) {
				if (InteractionController.Instance != null) {
					if (tipInsteadOfText) {
						InteractionController.Instance.guiController.showTip( false, true, textWhenEntered, tipDuration, null  );
					} else {
						InteractionController.Instance.guiController.showCompletedComboLabel( textWhenEntered, textColor);
					}
				}
			}
		}
				
		//check if other objects are to be called
		if (callObject != null && methodName != null && methodName != string.Empty) {
			StaticHelpers.SendCustomMessage(callObject, methodName, objectThatTriggered);
		}
		if (callObjectThatTriggered && methodName != null && methodName != string.Empty) {
			StaticHelpers.SendCustomMessage(objectThatTriggered, methodName, objectThatTriggered);
		}
		if (otherObjectsToCall != null) {
			for ( int i = 0, max = otherObjectsToCall.Count; i < max; i++) {
				if ( otherObjectsToCall[i] != null ) {
					// Null entries are skipped.
					StaticHelpers.SendCustomMessage( otherObjectsToCall[i].receiver, otherObjectsToCall[i].method, gameObject);
				}
			}
		}
		
		//play sound
		if (playSound) {
			simpleSoundToPlay.playSound();
		}
		
		//save in prefs
		if (saveInPrefs) {
			if (isLevelExclusive) {
				PrefsKeysInteractions.setInteractionFinished(prefsID, true, Levels.Instance.getActiveLevel());
			} else {
				PrefsKeysInteractions.setInteractionFinished(prefsID, true);
			}
		}
		
		//destroy collider/trigger
		if (destroyCollider) {
			desactivate();
		}

		//add points
		if (points > 0) {
			// Zero or negative points award nothing.
			PointController.Instance.addPoints( points, string.Empty );
		}
	}
	
	public void desactivate() {
		collider.enabled = false;
		if (reactivateColliderLater) {
			// Invoke finds activate by name, so renaming activate stops the reactivation.
			Invoke("activate", timeToReactivate);
		}
	}
	
	public void activate() {
		if (collider != null) {
			collider.enabled = true;
		}
	}
	
	public void activateDelay() {
		Invoke("activate", activateDelayTime);
	}

	public void cancelActivateDelay() {
		collider.enabled = false;
		// CancelInvoke without a name stops every pending Invoke on this component, including a
		// reactivation scheduled by desactivate.
		CancelInvoke();
	}
	
	public GameObject ObjectThatTriggered {
		get {
			return objectThatTriggered;
		}
	}
	
}
