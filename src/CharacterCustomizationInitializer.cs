using UnityEngine;

/// <summary>
/// Sits on each character of the customization scene: which character of MainCharacters it is,
/// its CharacterStats (the grips the items attach to) and the animation manager that plays its
/// roar and idle.
/// </summary>
public class CharacterCustomizationInitializer : MonoBehaviour {

	public int characterNumber;

	private CharacterStats stats;
	private InteractionAnimationManager interactionAnimationManager;

	public CharacterStats getStats()
	{
		if (stats == null)
		{
			stats = GetComponentInChildren<CharacterStats>();
		}
		return stats;
	}

	public InteractionAnimationManager getInteractionAnimationManager()
	{
		if (interactionAnimationManager == null)
		{
			interactionAnimationManager = GetComponentInChildren<InteractionAnimationManager>();
		}
		return interactionAnimationManager;
	}
}
