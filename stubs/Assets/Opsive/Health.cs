// Stand-in for Opsive TPC Health/CharacterHealth and the respawners: damage lowers the health to 0 and then runs the death events and the Die ability; a respawn restores it.
using UnityEngine;
using Opsive.ThirdPersonController.Abilities;

namespace Opsive.ThirdPersonController
{
    public partial class Health : MonoBehaviour
    {
        [SerializeField] protected float m_MaxHealth = 100f;
        [SerializeField] protected bool m_Invincible;
        protected float m_CurrentHealth;

        public float CurrentHealth { get { return m_CurrentHealth; } }

        protected virtual void Awake()
        {
            m_CurrentHealth = m_MaxHealth;
            EventHandler.RegisterEvent(gameObject, "OnRespawn", OnRespawn);
        }

        public bool IsAlive()
        {
            return m_CurrentHealth > 0;
        }

        public virtual void Damage(float amount, Vector3 position, Vector3 force, float radius, GameObject attacker, GameObject hitGameObject)
        {
            if (m_Invincible || m_CurrentHealth <= 0)
            {
                return;
            }
            m_CurrentHealth = Mathf.Clamp(m_CurrentHealth - amount, 0, m_MaxHealth);
            if (m_CurrentHealth <= 0)
            {
                Die(position, force, attacker);
            }
        }

        public virtual void Heal(float amount)
        {
            m_CurrentHealth = Mathf.Clamp(m_CurrentHealth + amount, 0, m_MaxHealth);
        }

        public void InstantDeath()
        {
            if (m_CurrentHealth <= 0)
            {
                return;
            }
            m_CurrentHealth = 0;
            Die(transform.position, Vector3.zero, null);
        }

        private void Die(Vector3 position, Vector3 force, GameObject attacker)
        {
            var die = GetComponent<Die>();
            if (die != null)
            {
                die.StartAbility();
            }
            EventHandler.ExecuteEvent(gameObject, "OnDeath");
            EventHandler.ExecuteEvent(gameObject, "OnDeathDetails", force, position, attacker);
        }

        private void OnRespawn()
        {
            m_CurrentHealth = m_MaxHealth;
            var die = GetComponent<Die>();
            if (die != null)
            {
                die.StopAbility();
            }
        }
    }

    public partial class CharacterHealth : Health
    {
    }

    // Respawn puts the object back at a place, active, and sends "OnRespawn" (Health listens and restores itself).
    public class Respawner : MonoBehaviour
    {
        private Vector3 m_StartPosition;
        private Quaternion m_StartRotation;

        protected virtual void Awake()
        {
            m_StartPosition = transform.position;
            m_StartRotation = transform.rotation;
        }

        public void Spawn()
        {
            Spawn(m_StartPosition, m_StartRotation);
        }

        protected void Spawn(Vector3 position, Quaternion rotation)
        {
            transform.position = position;
            transform.rotation = rotation;
            gameObject.SetActive(true);
            EventHandler.ExecuteEvent(gameObject, "OnRespawn");
        }
    }

    public partial class CharacterRespawner : Respawner
    {
        public void SpawnStartPosition()
        {
            Spawn();
        }
    }
}
