/*
 * The game's additions to every ability: the text indicator (a label object shown while the
 * ability can be started by the action input) and accessors for the indicator sprite, which the
 * character maker copies from the dummy character to the made one.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController.Abilities
{
    public abstract partial class Ability
    {
        /// <summary>
        /// The label shown with the indicator; subclasses without one leave it empty.
        /// </summary>
        public GameObject m_TextIndicator;

        public void SetIndicator(Sprite indicator)
        {
            m_Indicator = indicator;
        }

        public Sprite GetIndicator()
        {
            return m_Indicator;
        }

        /// <summary>
        /// Shows or hides the text indicator.
        /// </summary>
        public virtual void ChangeIndicator(bool bl)
        {
            if (m_TextIndicator != null)
            {
                m_TextIndicator.SetActive(bl);
            }
        }
    }
}
