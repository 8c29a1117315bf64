/*
 * When the lobby server loads a player's game car, copies that player's lobby name to its
 * MultiManager.
 */
using UnityEngine;
using UnityEngine.Networking;
using Prototype.NetworkLobby;

public class NetworkLobbyHook : LobbyHook
{
    public override void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
    {
        gamePlayer.GetComponent<MultiManager>().pname = lobbyPlayer.GetComponent<LobbyPlayer>().playerName;
    }
}
