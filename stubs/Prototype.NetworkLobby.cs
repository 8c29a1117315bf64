// Stand-in for Unity's Network Lobby sample (Prototype.NetworkLobby): hosts or joins a game, keeps the lobby players,
// and starts the game: loads the play scene, makes a car for each player and hands it to the lobby hook.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Prototype.NetworkLobby
{
    public class LobbyPlayer : MonoBehaviour { public string playerName; }

    public abstract class LobbyHook : MonoBehaviour
    {
        public abstract void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer);
    }

    public class LobbyManager : NetworkManager
    {
        public InputField ipInput, nameInput;
        public NetworkDiscovery discovery;
        public GameObject gamePlayerPrefab;
        public string playScene;
        bool hosting, joined;
        readonly List<GameObject> players = new List<GameObject>();

        void Start() => DontDestroyOnLoad(gameObject);

        public void StartHost()
        {
            hosting = true;
            Debug.Log("Hosting a game");
        }

        public void Join()
        {
            if (!NetworkDiscovery.hosts.TryGetValue(ipInput.text, out string host)) return;
            joined = true;
            AddPlayer(host);
        }

        public void AddPlayer(string playerName)
        {
            var player = new GameObject("LobbyPlayer " + playerName);
            player.AddComponent<LobbyPlayer>().playerName = playerName;
            player.transform.parent = transform;
            players.Add(player);
        }

        public void StartGame()
        {
            if (!hosting && !joined) return;
            AddPlayer(nameInput.text != "" ? nameInput.text : PlayerPrefs.GetString("PlayerName"));
            SceneManager.LoadScene(playScene);
            NetworkStartPosition[] starts = FindObjectsOfType<NetworkStartPosition>();
            for (int i = 0; i < players.Count; i++)
            {
                Transform at = starts[i % starts.Length].transform;
                GameObject car = Instantiate(gamePlayerPrefab, at.position, at.rotation);
                car.GetComponent<NetworkBehaviour>().isLocalPlayer = i == players.Count - 1;
                GetComponent<LobbyHook>().OnLobbyServerSceneLoadedForPlayer(this, players[i], car);
            }
        }

        public void StopHostClbk()
        {
            hosting = false;
            discovery.StopBroadcast();
        }
    }
}
