/*
 * Fills one shop-entry display from InAppValues. On Start, InAppData finds the UILabel under each
 * resource container and writes the gem and gold amounts, the localized title and the cost with a
 * dollar sign. When a pack has only one resource, it hides the other container and moves the
 * remaining one to a fixed x. InAppGUISerialized is the inspector-serialized bundle of these
 * widgets; its private gems and gold labels are not serialized and are assigned at runtime.
 */
using System;
using UnityEngine;



[Serializable]
public class InAppGUISerialized
{
	public Transform GemContainer;
	private UILabel gems;
	public Transform GoldContainer;
	private UILabel gold;
	public UILabel Title;
	public UILabel Cost;

	public UILabel Gems
	{
		get
		{
			return gems;
		}
		set
		{
			this.gems = value;
		}
	}
	public UILabel Gold
	{
		get
		{
			return gold;
		}
		set
		{
			this.gold = value;
		}
	}
}




public class InAppData : MonoBehaviour
{
	public InAppValues.InAppType Type;
	public InAppGUISerialized InAppGUI;

	/// <summary>
	/// Local x position given to the single visible resource container when the other resource is
	/// zero.
	/// </summary>
	private static float OneResourcePositionX = 10;
	private void Start()
	{
		int gold = 0;
		int gems = 0;

		// GetComponentInChildren returns the first UILabel found on the container or its
		// descendants, so each container needs one.
		InAppGUI.Gems = InAppGUI.GemContainer.GetComponentInChildren<UILabel>();
		InAppGUI.Gold = InAppGUI.GoldContainer.GetComponentInChildren<UILabel>();
		gems = InAppValues.getGems(Type);
		gold = InAppValues.getGold(Type);
		InAppGUI.Gems.text = gems.ToString();
		InAppGUI.Gold.text = gold.ToString();
		InAppGUI.Title.text = InAppValues.getName(Type);
		// Cost is the float from InAppValues with "$" appended, for example InApp_1 shows "1.99$".
		InAppGUI.Cost.text = InAppValues.getCost(Type).ToString() + "$";

		// Gold is checked first, so a pack with both amounts zero hides only the gold container.
		// Example: InApp_2 has gold 0 and gems 75, so the gold container is hidden and the gem
		// container moves to x 10.
		if (gold == 0)
		{
			NGUITools.SetActive(InAppGUI.GoldContainer.gameObject, false);
			InAppGUI.Gold.text = string.Empty;
			InAppGUI.GemContainer.transform.localPosition = new Vector3(OneResourcePositionX, InAppGUI.GemContainer.transform.localPosition.y, InAppGUI.GemContainer.transform.localPosition.z);
		}
		else if (gems == 0)
		{
			NGUITools.SetActive(InAppGUI.GemContainer.gameObject, false);
			InAppGUI.Gems.text = string.Empty;
			InAppGUI.GoldContainer.transform.localPosition = new Vector3(OneResourcePositionX, InAppGUI.GemContainer.transform.localPosition.y, InAppGUI.GemContainer.transform.localPosition.z);
		}
	}
}
