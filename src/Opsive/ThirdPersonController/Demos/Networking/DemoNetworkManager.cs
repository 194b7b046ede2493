/*
 * Spawns a player object for each new server connection and registers it to that connection. When
 * the first player arrives, it raises a global event that ObjectSpawner listens for.
 */
using System;
using Opsive.ThirdPersonController;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;

namespace Opsive.ThirdPersonController.Demos.Networking
{
    public class DemoNetworkManager : NetworkEventManager
    {
        /// <summary>
        /// Spawns the player for the connection and announces when the first player has been added.
        /// </summary>
        /// <param name="conn"></param>
        public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
            // Spreads players along the x axis by connection id, so connection 3 spawns at (3, 0,
            // 0).
            var startPos = new Vector3(1,0,0) * conn.connectionId;
            var player = Instantiate(playerPrefab, startPos, Quaternion.identity);
            NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);

            // The event fires only when the connection count is exactly one after this add.
            if ( NetworkServer.connections.Count == 1 )
            {
                EventHandler.ExecuteEvent("OnNetworkAddFirstPlayer");
            }
        }
    }
}
