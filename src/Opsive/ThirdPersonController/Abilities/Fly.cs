/*
 * Flying with the jet pack on the back. Starting opens the pack (JetPackOpenClose), which lights
 * the flames (JetPackFire) once open; the character hovers without gravity and flies with the
 * input at m_FlySpeed toward where the camera looks. The flames burn strong while
 * moving and weak while hovering. Stopping puts the flames out, which then closes the pack.
 * SetJetPack gives the ability the pack of the character it now belongs to.
 */
using JetPackFireN;
using UnityEngine;

namespace Opsive.ThirdPersonController.Abilities
{
    public class Fly : Ability
    {
        [Tooltip("The speed of flying, in units per second")]
        public float m_FlySpeed = 5f;

        private JetPackFire m_JetPackFire;
        private JetPackOpenClose m_JetPackOpenClose;
        private Rigidbody m_Rigidbody;

        protected override void Awake()
        {
            base.Awake();
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        public void SetJetPack(JetPackFire fire, JetPackOpenClose openClose)
        {
            m_JetPackFire = fire;
            m_JetPackOpenClose = openClose;
            if (fire != null)
            {
                fire.m_JetPack = openClose;
            }
            if (openClose != null)
            {
                openClose.m_JetPackFire = fire;
            }
        }

        public override bool CanStartAbility()
        {
            return enabled && m_JetPackOpenClose != null;
        }

        protected override void AbilityStarted()
        {
            base.AbilityStarted();
            m_Rigidbody.useGravity = false;
            m_Controller.Velocity = Vector3.zero;
            m_JetPackOpenClose.OpenStart();
        }

        public override string GetDestinationState(int layer)
        {
            if (layer != m_AnimatorMonitor.BaseLayerIndex && layer != m_AnimatorMonitor.UpperLayerIndex)
            {
                return string.Empty;
            }
            return "Fly";
        }

        public override bool UpdateMovement()
        {
            // The character flies where the camera looks, climbing or diving with it.
            Vector3 input = m_Controller.RelativeInputVector;
            Transform view = Camera.main != null ? Camera.main.transform : m_Transform;
            Vector3 move = view.forward * input.z + view.right * input.x;
            m_Controller.SetPosition(m_Transform.position + move * m_FlySpeed * Time.deltaTime);
            m_Controller.Velocity = Vector3.zero;

            if (m_JetPackFire != null && m_JetPackFire.state != JetPackFire.state_OFF)
            {
                bool moving = move.sqrMagnitude > 0.01f;
                if (moving && m_JetPackFire.state != JetPackFire.state_Strong)
                {
                    m_JetPackFire.AnimeStrongLoop();
                }
                else if (!moving && m_JetPackFire.state == JetPackFire.state_Strong)
                {
                    m_JetPackFire.AnimeWeekLoop();
                }
            }
            return false;
        }

        protected override void AbilityStopped()
        {
            base.AbilityStopped();
            m_Rigidbody.useGravity = true;
            // The flames close the pack when they have gone out; a pack still opening is closed at once.
            if (m_JetPackFire != null && m_JetPackFire.state != JetPackFire.state_OFF)
            {
                m_JetPackFire.AnimeStop();
            }
            else if (m_JetPackOpenClose != null)
            {
                m_JetPackOpenClose.CloseStart();
            }
        }
    }
}
