using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dresses the player's character in a level: puts a copy of the selected hat, collar, glasses and
/// shoes on the character's grips, placed and scaled as the customization scene shows them.
/// Putting on an item of a kind replaces the one worn; index -1 means none.
/// </summary>
public class StuffInitializer : MonoBehaviour {

	CharacterStats player;

	GameObject hat;
	GameObject collar;
	GameObject glasses;
	GameObject shoes;

	public void setPlayer(CharacterStats stats)
	{
		player = stats;
	}

	/// <summary>
	/// Puts on everything the player has selected.
	/// </summary>
	public void initializeStuff()
	{
		initializeHat(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat, -1));
		initializeCollar(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Collar, -1));
		initializeGlasses(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Glasses, -1));
		initializeShoes(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Shoes, -1));
	}

	public void initializeHat(int index)
	{
		hat = putOn(hat, StuffSingleton.Instance.hats, index, player.hatGrip, selectedCharacter().hatScale);
	}

	public void initializeCollar(int index)
	{
		collar = putOn(collar, StuffSingleton.Instance.collars, index, player.collarGrip, selectedCharacter().collarScale);
	}

	public void initializeGlasses(int index)
	{
		glasses = putOn(glasses, StuffSingleton.Instance.glasses, index, player.glassesGrip, selectedCharacter().glassesScale);
	}

	/// <summary>
	/// A pair of shoes is one object whose ShoesList names its four shoes; each goes on its own
	/// grip, the right ones mirrored.
	/// </summary>
	void initializeShoes(int index)
	{
		if (shoes != null) {
			Destroy(shoes);
		}
		shoes = null;
		if (index < 0) {
			return;
		}

		StuffData data = StuffSingleton.Instance.shoes[index];
		float scale = selectedCharacter().shoesScale;
		shoes = Instantiate(data.Prefab) as GameObject;
		shoes.transform.parent = player.transform;

		ShoesList list = shoes.GetComponentInChildren<ShoesList>();
		placeOn(list.frontLeft, player.shoesFrontLeft, data.CenterPoint[0], Vector3.one * scale);
		placeOn(list.frontRight, player.shoesFrontRight, data.CenterPoint[1], new Vector3(-1f, 1f, 1f) * scale);
		placeOn(list.backLeft, player.shoesBackLeft, data.CenterPoint[2], Vector3.one * scale);
		placeOn(list.backRight, player.shoesBackRight, data.CenterPoint[3], new Vector3(-1f, 1f, 1f) * scale);
	}

	GameObject putOn(GameObject worn, List<StuffData> items, int index, Transform grip, float scale)
	{
		if (worn != null) {
			Destroy(worn);
		}
		if (index < 0) {
			return null;
		}

		StuffData data = items[index];
		GameObject item = Instantiate(data.Prefab) as GameObject;
		placeOn(item.transform, grip, data.CenterPoint[0], Vector3.one * scale);
		return item;
	}

	/// <summary>
	/// The item's centre point goes onto the grip.
	/// </summary>
	static void placeOn(Transform item, Transform grip, Transform centerPoint, Vector3 scale)
	{
		item.parent = grip;
		item.localPosition = -centerPoint.localPosition;
		item.localRotation = Quaternion.identity;
		item.localScale = scale;
	}

	CharacterData selectedCharacter()
	{
		return MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character)];
	}
}
