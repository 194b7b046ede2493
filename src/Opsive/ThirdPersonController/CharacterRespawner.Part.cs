/*
 * The game's addition to CharacterRespawner: respawn at a place the caller gives (an event's own
 * spot, the wake-up position of a knocked-out student) instead of the start position.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class CharacterRespawner
    {
        public void SpawnLocal(Vector3 position, Quaternion rotation)
        {
            Spawn(position, rotation);
        }
    }
}
