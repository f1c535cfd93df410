using UnityEngine;

/// <summary>
/// The popup that pushes a character upgrade, shown by PopupController when
/// TimeToUpgradeController says it is due. It shows the character being pushed (picture, name and
/// gold price). Its button is bound in the inspector to
/// GuiBindings.mainMenuPressedWithForceCharacterUpgrade, which saves the forced character and leaves
/// for the customization scene, where that character is offered.
/// </summary>
public class TimeToUpgradeCharacter : MonoBehaviour {

	public PanelAnimationInfo backgroundAnimation;
	public PanelAnimationInfo upgradeButtonAnimation;

	public UILabel characterNameLabel;
	public UILabel characterPriceLabel;

	/// <summary>
	/// One picture per character, in the order of MainCharacters.characters.
	/// </summary>
	public GameObject[] characterPictures;

	/// <summary>
	/// With no forced character (GameGUIController reports that as an error but still opens the
	/// popup) no picture, name or price is shown.
	/// </summary>
	public void show()
	{
		int character = getForcedCharacter();

		if (character >= 0)
		{
			CharacterData data = MainCharacters.Instance.characters[character];
			characterNameLabel.text = data.displayName;
			characterPriceLabel.text = data.gold.ToString();
		}
		else
		{
			characterNameLabel.text = string.Empty;
			characterPriceLabel.text = string.Empty;
		}

		for (int i = 0; i < characterPictures.Length; i++)
		{
			NGUITools.SetActive(characterPictures[i], i == character);
		}

		backgroundAnimation.Animate(true);
		upgradeButtonAnimation.Animate(true);
	}

	public void hide()
	{
		backgroundAnimation.Animate(false);
		upgradeButtonAnimation.Animate(false);
	}

	/// <summary>
	/// The character TimeToUpgradeController chose to push, or -1 when none.
	/// </summary>
	private int getForcedCharacter()
	{
		if (TimeToUpgradeController.forceFirstCharacter)
		{
			return TimeToUpgradeController.CHARACTER_FORCED_INDEX_FIRST;
		}
		else if (TimeToUpgradeController.forceSecondCharacter)
		{
			return TimeToUpgradeController.CHARACTER_FORCED_INDEX_SECOND;
		}
		return -1;
	}
}
