/*
 * The game's additions to Health: Muteki (invincible: damage is ignored, e.g. for children), a
 * setter for the current health (used to bring an event enemy back to full life) and a readable
 * MaxHealth, which other code compares the current health with and copies between characters.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class Health
    {
        public bool Muteki
        {
            get { return m_Invincible; }
            set { m_Invincible = value; }
        }

        public float MaxHealth
        {
            get { return m_MaxHealth; }
            set { m_MaxHealth = value; }
        }

        public void SetCurrentHealth(float health)
        {
            m_CurrentHealth = Mathf.Clamp(health, 0, m_MaxHealth);
        }
    }
}
