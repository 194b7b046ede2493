// Stand-in for UnityEngine.Networking (the legacy high-level API) as far as the demo network manager uses it; nothing connects.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        public int connectionId;
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;

        /// <summary>
        /// The base method does nothing here, whereas in Unity's networking API it instantiates
        /// playerPrefab and adds it for the connection.
        /// </summary>
        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
        }
    }

    public static class NetworkServer
    {
        private static readonly List<NetworkConnection> s_Connections = new List<NetworkConnection>();

        public static ReadOnlyCollection<NetworkConnection> connections
        {
            get { return s_Connections.AsReadOnly(); }
        }

        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
        {
            if (!s_Connections.Contains(conn))
            {
                s_Connections.Add(conn);
            }
            return true;
        }

        public static void Spawn(GameObject obj)
        {
        }
    }
}

namespace UnityEngine.Networking.Match
{
    internal static class MatchNamespace
    {
    }
}
