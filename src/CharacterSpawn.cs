/*
 * Chooses where the player character appears, then spawns it there. Time-challenge mode uses its
 * own point. Arrival from the map, or from a level no door entry matches, uses the default point.
 * Arrival from a level whose type, number and part number match a CharacterSpawnPoint uses that
 * point. InitializeCharacter instantiates the chosen character's prefab at that point and copies
 * its stats, scale and material onto the new object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharacterSpawnPoint : MonoBehaviour
{
	public LevelParams cameFromLevel;
}

public class MainCharacterInitializer : MonoBehaviour 
{	
	public List<CharacterSpawnPoint> doorSpawnPoints;
	
	public Transform timeChallengeSpawnPoint;
	public Transform defaultSpawnPoint;

	void Start () 
	{
		if (defaultSpawnPoint == null ||
			timeChallengeSpawnPoint == null)
		{
			Debug.LogError("CharacterInitializer basic spawnpoints are unassigned");
		}
	}
	
	public Transform getSpawnPoint()
	{
		// ok, depending on the game mode..
		if ( GameState.Instance.timeChallenge )
		{
			return timeChallengeSpawnPoint;
		}

		// The level the player last left through a door, as read from PrefsKeys.
		LevelParams levelFrom = PrefsKeys.getDoorFrom();

		if ( levelFrom.type == PrefsKeys.LevelType.Map )
			return defaultSpawnPoint;
			
		if ( doorSpawnPoints == null || doorSpawnPoints.Count < 1 )
			return defaultSpawnPoint;
	
		// The first entry that matches all three fields wins, and later duplicates are never
		// reached.
		foreach( CharacterSpawnPoint spawnPoint in doorSpawnPoints)
		{
			if ( spawnPoint.cameFromLevel.type == levelFrom.type && 
				 spawnPoint.cameFromLevel.number == levelFrom.number &&
				 spawnPoint.cameFromLevel.partNumber == levelFrom.partNumber)
			{
				return spawnPoint.transform;
			}	
		}
		
		return defaultSpawnPoint;
	}
	
	/// <summary>
	/// Initializes the character.
	/// </summary>
	/// <returns>
	/// The character game object;
	/// </returns>
	
	public GameObject InitializeCharacter(CharacterData playerCharacter)
	{
		GameObject characterObject = null;
		
		Transform t = getSpawnPoint();

		characterObject = Instantiate(playerCharacter.characterPrefab, t.position, t.rotation) as GameObject;
		setCharacterDataFromPrefab(characterObject, playerCharacter); 
		characterObject.name = "Player";
	
		return characterObject;
	}

	/// <summary>
	/// Static, so a CharacterData can be applied to any object. The object needs a CharacterStats
	/// component, because stats is used right after the lookup.
	/// </summary>
	public static void setCharacterDataFromPrefab(GameObject obj, CharacterData playerCharacter)
	{
		CharacterStats stats = obj.GetComponent<CharacterStats>();
		stats.walkStats.data = playerCharacter.stats;	
		stats.attackStats.stats = playerCharacter.attackStats;
		
		// A zero or negative cameraDistance, mass or lookatHeight keeps the prefab's own value.
		if ( playerCharacter.cameraDistance > 0)
		{
			stats.cameraDistance = playerCharacter.cameraDistance; 	
		} 
		if (playerCharacter.mass > 0 && obj.rigidbody != null)
		{
			obj.rigidbody.mass = playerCharacter.mass; 	
		}
		
		obj.transform.localScale = Vector3.one * playerCharacter.scale; 
		
		stats.characterRenderer.material = playerCharacter.material;

		if ( playerCharacter.lookatHeight > 0)
		{
			stats.lookatHeight = playerCharacter.lookatHeight; 	
		} 
		else
		{
			// With no explicit height, the prefab's height is scaled: a height of 1.5 at scale 2
			// becomes 3.
			stats.lookatHeight *= playerCharacter.scale;
		}

		// scale back unwanted things..(nicknames for example)

		if ( GameState.MultiplayerMode )
		{
			Transform Nickname = obj.transform.FindChild("Nickname");
			if ( Nickname != null )
			{
				// Dividing by the character scale undoes the parent's scaling. At scale 2 the
				// nickname's local scale is halved, so its world size is unchanged.
				Nickname.transform.localScale /= playerCharacter.scale;
			}
		}

	} 
}
