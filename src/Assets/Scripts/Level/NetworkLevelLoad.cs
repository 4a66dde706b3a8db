using UnityEngine;

// Loads the multiplayer level for the players of the room.
public class NetworkLevelLoad : MonoBehaviour
{
    public void OnStartLoadNetWorkGame()
    {
        Global.LoadScene2Level();
    }
}
