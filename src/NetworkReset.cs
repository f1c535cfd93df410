using UnityEngine;

// network points reset is used to reset the status of the game:
// -> puts all players into spawnpoints

public class NetworkReset : MonoBehaviour
{
    public void ResetAll()
    {
        FindObjectOfType<NetworkSpawnController>().ResetPlayersToRandomSpawnPoints(true);
        // The scene is reset half a second after players are moved to spawn points.
        Invoke("resetScene", 0.5f);
    }

    private void resetScene()
    {
        MultiplayerSceneInitializer.Instance.ResetScene();
    }
}
