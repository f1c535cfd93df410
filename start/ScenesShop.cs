// The in-app shop's part of the scene table: in customization the shop panel with its seven packs and the special-offer button; in the feedback popups what a purchase shows and the first in-app offer.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The shop in its panel: the controller with the player's gems and gold labels, a tile per pack whose button buys it, and the special-offer button.</summary>
	static void InAppShop(PanelAnimationInfo panel)
	{
		panel.gameObject.AddComponent<InAppGUIController>();
		InAppController shop = panel.gameObject.AddComponent<InAppController>();
		GameObject gui = panel.transform.GetChild(0).gameObject;
		shop.Gems = Child(gui, "Gems").AddComponent<UILabel>();
		shop.Gold = Child(gui, "Gold").AddComponent<UILabel>();
		foreach (InAppValues.InAppType type in System.Enum.GetValues(typeof(InAppValues.InAppType)))
		{
			GameObject tile = Child(gui, type.ToString());
			InAppData data = tile.AddComponent<InAppData>();
			data.Type = type;
			data.InAppGUI = new InAppGUISerialized();
			data.InAppGUI.GemContainer = Child(tile, "Gems/Label").AddComponent<UILabel>().transform.parent;
			data.InAppGUI.GoldContainer = Child(tile, "Gold/Label").AddComponent<UILabel>().transform.parent;
			data.InAppGUI.Title = Child(tile, "Title").AddComponent<UILabel>();
			data.InAppGUI.Cost = Child(tile, "Cost").AddComponent<UILabel>();
			tile.AddComponent<UIButton>().onClick.Add(new EventDelegate(shop, type.ToString()));
		}
		new GameObject("SpecialOfferButton").AddComponent<SpecialOfferButton>();
	}

	/// <summary>What the feedback popup shows of a purchase, each in its own label (a message, or a title with the gold and gems given), and the first in-app offer with its picture and values.</summary>
	static void ShopFeedback(InfoFeedbackGUI gui)
	{
		GameObject popup = gui.popupPanelAnimation.transform.GetChild(0).gameObject;
		gui.mainTitle = Child(popup, "Title").AddComponent<UILabel>();
		gui.generalInfo = Child(popup, "Info").AddComponent<UILabel>();
		gui.goldContainer = Child(popup, "Gold");
		gui.goldValue = Child(gui.goldContainer, "Label").AddComponent<UILabel>();
		gui.gemsContainer = Child(popup, "Gems");
		gui.gemsValue = Child(gui.gemsContainer, "Label").AddComponent<UILabel>();

		FirstInappOfferController offer = Child(gui.gameObject, "FirstInappOffer").AddComponent<FirstInappOfferController>();
		offer.offerPanel = Child(offer.gameObject, "Offer");
		offer.offerTexture = Child(offer.offerPanel, "Picture").AddComponent<UITexture>();
		offer.gemsLabel = Child(offer.offerPanel, "Gems").AddComponent<UILabel>();
		offer.goldLabel = Child(offer.offerPanel, "Gold").AddComponent<UILabel>();
		offer.offerPanel.SetActive(false);
		gui.firstInappOfferController = offer;
	}
}
