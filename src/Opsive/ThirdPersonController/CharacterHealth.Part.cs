/*
 * The game's additions to CharacterHealth: each character's damage sound (copied from the dummy
 * character to the made one, played on every hit and by SoundPlay), and the game's reactions to a
 * hit, which nothing else calls: the character's speech (ChatEvent.OnDamage, ChatEvent.OnDie when
 * the hit kills) and, for a character run by its AI, the fight-or-flee decision (CharacterAI.OnDamage).
 */
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class CharacterHealth
    {
        [SerializeField] private AudioClip m_DamageSound;

        public AudioClip GetDamageSound()
        {
            return m_DamageSound;
        }

        public void SetDamageSound(AudioClip damageSound)
        {
            m_DamageSound = damageSound;
        }

        public void SoundPlay()
        {
            if (m_DamageSound != null)
            {
                AudioSource.PlayClipAtPoint(m_DamageSound, transform.position, 1f);
            }
        }

        public override void Damage(float amount, Vector3 position, Vector3 force, float radius, GameObject attacker, GameObject hitGameObject)
        {
            if (m_Invincible || CurrentHealth <= 0)
            {
                return;
            }
            base.Damage(amount, position, force, radius, attacker, hitGameObject);
            SoundPlay();
            var chatEvent = GetComponent<ChatEvent>();
            if (chatEvent != null)
            {
                chatEvent.OnDamage(attacker);
                if (CurrentHealth <= 0)
                {
                    chatEvent.OnDie(attacker);
                }
            }
            var characterAI = GetComponent<CharacterAI>();
            if (characterAI != null && characterAI.enabled && CurrentHealth > 0)
            {
                characterAI.OnDamage(attacker);
            }
        }
    }
}
