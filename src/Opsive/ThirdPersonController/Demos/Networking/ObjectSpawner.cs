/*
 * Spawns a fixed set of networked objects once the server gets its first player. Awake subscribes
 * StartServer to the global "OnNetworkAddFirstPlayer" event. Each time that event fires, every
 * configured entry is instantiated at its stored position and rotation and replicated with
 * NetworkServer.Spawn.
 */
using System;
using Opsive.ThirdPersonController;
using UnityEngine;
using UnityEngine.Networking;

namespace Opsive.ThirdPersonController.Demos.Networking
{
    public partial class ObjectSpawner : MonoBehaviour
    {
        [Serializable]
        private partial class SpawnableObject
        {
            [Tooltip ("The rotation to spawn the object")]
            [SerializeField] private Quaternion m_Rotation;
            
            public GameObject Object => m_Object;
            public Vector3 Position => m_Position;
            public Quaternion Rotation => m_Rotation;
        }
        
        [SerializeField] private SpawnableObject[] m_SpawnObjects;

        
        private void Awake()
        {
            // This must run before DemoNetworkManager raises the event, or that round of spawning
            // never happens.
            EventHandler.RegisterEvent("OnNetworkAddFirstPlayer", StartServer);
        }
        
        
        void StartServer()
        {
            // Each firing of the event spawns the whole array again.
            for ( var i = 0; i < m_SpawnObjects.Length; i++ )
            {
                var spawnableObject = Instantiate(m_SpawnObjects[i].Object, m_SpawnObjects[i].Position, m_SpawnObjects[i].Rotation);
                NetworkServer.Spawn(spawnableObject);
            }
        }
    }   
}
