/*
 * Serializable entry with an animation name, a character speed range and a base playback speed.
 */
using UnityEngine;

[System.Serializable]
public class MovementAnimationSerialized {
	
	public string animationName;
	public float characterSpeedMinimum;
	public float characterSpeedMaximum;
	public float baseAnimationSpeed= 1.0f;
	
}
