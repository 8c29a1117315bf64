// Stand-in for Unity's networking (UnityEngine.Networking, UNet), in-process: hosts on the LAN broadcast into one table,
// a running client hears each of them every frame, and [Command]/[ClientRpc] methods run where they are called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Networking
{
    public class SyncVarAttribute : Attribute { }
    public class CommandAttribute : Attribute { }
    public class ClientRpcAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer; // set by whoever makes the player
    }

    public class NetworkManager : MonoBehaviour { }
    public class NetworkStartPosition : MonoBehaviour { }

    public class NetworkDiscovery : MonoBehaviour
    {
        public const string localAddress = "127.0.0.1";
        public static readonly Dictionary<string, string> hosts = new Dictionary<string, string>(); // ip: broadcast data
        public string broadcastData = "HELLO";
        public bool isServer, isClient;

        public bool StartAsServer()
        {
            isServer = true;
            hosts[localAddress] = broadcastData;
            return true;
        }

        public bool StartAsClient() => isClient = true;

        public void StopBroadcast()
        {
            if (isServer) hosts.Remove(localAddress);
            isServer = isClient = false;
        }

        void Update()
        {
            if (isClient)
                foreach (var host in hosts.ToArray()) OnReceivedBroadcast("::ffff:" + host.Key, host.Value);
        }

        public virtual void OnReceivedBroadcast(string fromAddress, string data) { }
    }
}

namespace UnityEngine.Networking.Match { public class NetworkMatch { } }
