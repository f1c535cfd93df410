/*
 * proceed opens the doors and switches the NPC's AI state when each is assigned, then plays the
 * ladder sound; 0.8 seconds later scream plays the NPC sound at the NPC and awards the points read
 * from the interaction at Start.
 */
using UnityEngine;

public class ChangeStateAndMoveLadder : MonoBehaviour {
	
	public NPC_AI aiToChange;
	public NPC_AI.AiState stateToChange = NPC_AI.AiState.Idle ;
	
	public OpenDoors doors;
	
	public AnimationSoundSerialized soundLadder;
	public AnimationSoundSerialized soundNPC;
	
	public string finishString;
	
	public Interaction interaction;
	
	public Color labelColor;
	
	/// <summary>
	/// Stays 0 when no interaction was assigned at Start.
	/// </summary>
	private int pts;
	
	void Start(){
		if(interaction != null){
			pts = interaction.pointsForCompletion;
		}
	}
	
	public void proceed(){
		if(doors != null){
			doors.open();
		}
		if(aiToChange != null){
			aiToChange.changeState(stateToChange);
		}
		CharacterSounds.playCustomSound(soundLadder, transform.position);
		// Invoke finds scream by its name, so renaming scream without changing this string stops
		// the delayed call.
		Invoke("scream", 0.8f);
	}
	
	public void scream(){
		CharacterSounds.playCustomSound(soundNPC,aiToChange.transform.position);
		PointController.Instance.addComboFinishedPoints(pts, finishString, labelColor, false);
	}
}
