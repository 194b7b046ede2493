/*
 * Reacts to a BehaviourPuppet's balance changes. Losing balance blocks gameplay input on the
 * character and zeroes every animator layer above the base layer. Regaining balance restores those
 * layers to full weight and then allows input again.
 */
using Opsive.ThirdPersonController;
using UnityEngine;
using RootMotion.Dynamics;

namespace Opsive.ThirdPersonController.Integrations.PuppetMaster
{
    using Opsive.ThirdPersonController.Abilities;

    /// <summary>
    /// Handles the activation/deactivation of the Puppet Master and the Third Person Controller.
    /// </summary>
    public class PuppetController : MonoBehaviour
    {
        [Tooltip ("A reference to the PuppetMaster puppet")]
        [SerializeField] private BehaviourPuppet m_Puppet;
        [Tooltip ("A reference to the Third Person Controller character controller")]
        [SerializeField] private RigidbodyCharacterController m_Controller;
        
        /// <summary>
        /// The puppet has lost its balance. Activate the controller and deactivate the puppet.
        /// </summary>
        public void OnLoseBalance()
        {
            EventHandler.ExecuteEvent(m_Controller.gameObject, "OnAllowGameplayInput", false);
            // The loop starts at 1 so the base layer is left alone; with three layers, layers 1
            // and 2 drop to 0.
            for (int i = 1; i < m_Puppet.puppetMaster.targetAnimator.layerCount; ++i) {
                m_Puppet.puppetMaster.targetAnimator.SetLayerWeight(i, 0);
            }
        }

        /// <summary>
        /// The puppet has retained its balance. Activate the puppet and deactivate the controller.
        /// </summary>
        public void OnRegainBalance()
        {
            // Weight 1 is always restored, whatever the layers held before losing balance.
            for (int i = 1; i < m_Puppet.puppetMaster.targetAnimator.layerCount; ++i) {
                m_Puppet.puppetMaster.targetAnimator.SetLayerWeight(i, 1);
            }
            EventHandler.ExecuteEvent(m_Controller.gameObject, "OnAllowGameplayInput", true);
        }
    }
}
