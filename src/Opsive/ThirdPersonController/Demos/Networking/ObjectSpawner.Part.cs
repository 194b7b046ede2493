/*
 * Adds two serialized private fields, an object and a position, to SpawnableObject, the class
 * nested inside ObjectSpawner.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController.Demos.Networking
{
    public partial class ObjectSpawner
    {
        private partial class SpawnableObject
        {
            [SerializeField] private GameObject m_Object;
            [SerializeField] private Vector3 m_Position;
        }
    }
}
