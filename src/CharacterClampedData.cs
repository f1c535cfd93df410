/*
 * Holds paired upper and lower limits for currency, player movement and weapon values as public
 * static fields. They are mutable rather than const, so any code can change a limit at runtime.
 */
using UnityEngine;

public static class CharacterClampedData
{
	//common stuff
	public static int maxGold = 990000;
	public static int minGold = 0;
	public static int maxGems = 10000;
	public static int minGems = 0;
	
	//player stuff
	public static float maxMass = 1000;
	public static float minMass = 1;
	public static float maxRunSpeed = 20;
	public static float minRunSpeed = 1.5f;
	/// <summary>
	/// This ceiling is far larger than every other max/min gap in the class, while the floor stays
	/// at 2.
	/// </summary>
	public static float maxAcceleration = 999999;
	public static float minAcceleration = 2;
	public static float maxRotateSpeed = 12;
	public static float minRotateSpeed = 2;
	public static float maxJumpSpeed = 10;
	public static float minJumpSpeed = 3;
	
	//weapon stuff
	public static float maxRange = 2;
	public static float minRange = 0.1f;
	public static float maxTimeBetweenAttacks = 2;
	public static float minTimeBetweenAttacks = 0.3f;
	public static float maxForce = 5000;
	public static float minForce = 50;
	public static float maxAttackRadius = 0.5f;
	public static float minAttackRadius = 0.03f;
}
