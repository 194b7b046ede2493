/*
 * The game's additions to the Die ability: each character's own death cry, played as it dies, and
 * switching its ragdoll on or off (off puts the body back under the animator, as when a knocked-out
 * character is reset).
 */
using UnityEngine;

namespace Opsive.ThirdPersonController.Abilities
{
    public partial class Die
    {
        public AudioClip m_DieSound;

        protected override void AbilityStarted()
        {
            base.AbilityStarted();
            if (m_DieSound != null)
            {
                AudioSource.PlayClipAtPoint(m_DieSound, m_Transform.position, 1f);
            }
        }

        /// <summary>
        /// On: the bones' rigid bodies (and their colliders) take over from the animator. Off: the
        /// reverse. The character's own rigid body and capsule are left as they are.
        /// </summary>
        public void EnableRagdoll(bool enable)
        {
            foreach (var body in GetComponentsInChildren<Rigidbody>())
            {
                if (body.gameObject == gameObject)
                {
                    continue;
                }
                body.isKinematic = !enable;
                var boneCollider = body.GetComponent<Collider>();
                if (boneCollider != null)
                {
                    boneCollider.enabled = enable;
                }
            }
            if (m_Animator != null)
            {
                m_Animator.enabled = !enable;
            }
        }
    }
}
