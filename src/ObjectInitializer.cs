/*
 * Sets up a scene in order. It spawns the selected character through MainCharacterInitializer,
 * points the character's CollisionHandler at the gameflow's move controller, registers the player
 * with the gameflow, and then dresses it through stuffInitializer.
 */
using UnityEngine;

public class ObjectInitializer : MonoBehaviour 
{


	public MainCharacterInitializer characterInit;
	public StuffInitializer stuffInitializer;
	private GameflowController gameFlow;
	
	
	public void initializeScene(GameflowController gf)
	{
		gameFlow = gf;
		
		GameObject player = characterInit.InitializeCharacter(MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character)]);
		CollisionHandler collision = player.GetComponent<CollisionHandler>();
		collision.moveController = gameFlow.moveController;
		
		gameFlow.setPlayerObject(player);

		stuffInitializer.setPlayer(player.GetComponent<CharacterStats>());
		stuffInitializer.initializeStuff();
	}

	public void initializeMultiplayerScene()
	{
	}
}
