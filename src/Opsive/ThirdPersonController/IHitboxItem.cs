using UnityEngine;

namespace Opsive.ThirdPersonController
{
    /// <summary>
    /// Lets other components know that the item reacts to hitbox collisions.
    /// </summary>
    public interface IHitboxItem
    {
        /// <summary>
        /// Notifies the item that a hitbox has collided with another collider.
        /// </summary>
        /// <param name='other'>The collision information.</param>
        void HitboxCollision(Collision other);
    }
}
