/*
 * Runs Final IK solvers by hand from the character controller's state. Start points AimIK and
 * LookAtIK at a created target object and disables the AimIK and FullBodyBipedIK components, so
 * their solvers run only from Update. Update works once per physics step, and only while
 * OnPrimaryItemChange has set a dominant hand. It moves the target to the look position and, when
 * aiming, aims the held item and pins both hands with FullBodyBipedIK effectors so the off hand
 * keeps its grip. After such a solve, OnPostFBIK restores the off hand's rotation, and death disables
 * the component until respawn.
 */
using UnityEngine;
using RootMotion.FinalIK;
using Opsive.ThirdPersonController.Abilities;

namespace Opsive.ThirdPersonController.Integration.FinalIK
{
    using Opsive.ThirdPersonController.Abilities.ItemAbilities;

    /// <summary>
    /// Bridges the Third Person Controller and the Final IK.
    /// </summary>
    public partial class FinalIKControllerBridge : MonoBehaviour
    {
        /// <summary>
        /// SharedManager.InitializeSharedFields fills these in Start, before any Update reads them.
        /// </summary>
        private SharedMethod<int, bool> m_CanUseIK;
        private SharedMethod<bool> m_CanUseItem;
        private SharedProperty<Item> m_CurrentPrimaryItem;
        private SharedMethod<bool> m_IndependentLook;

        /// <summary>
        /// 0 means the left hand, 1 the right hand and -1 no item.
        /// </summary>
        private int m_DominantHandIndex = -1;
        private int m_NonDominantHandIndex = -1;
        /// <summary>
        /// This is captured in Update before the solve and reapplied in OnPostFBIK.
        /// </summary>
        private Quaternion m_NonDominantRelativeRotation;
        /// <summary>
        /// FixedUpdate sets this and Update clears it, so IK runs in the first Update after a
        /// physics step and at most once per frame.
        /// </summary>
        private bool m_FixedFrame;


        private Transform m_LeftHand;
        private Transform m_RightHand;

        private IKEffector m_LeftHandEffector;
        private IKEffector m_RightHandEffector;

        private Transform m_DominantHand;
        private Transform m_NonDominantHand;
        private IKEffector m_DominantHandEffector;
        private IKEffector m_NonDominantHandEffector;

        private RigidbodyCharacterController m_Controller;
        private AimIK m_AimIK;
        private LookAtIK m_LookAtIK;
        private Transform m_Target;
        private FullBodyBipedIK m_FullBodyBipedIK;

        /// <summary>
        /// Cache the component and register for events.
        /// </summary>
        private void Awake()
        {
            m_GameObject = gameObject;
            m_Controller = GetComponent<RigidbodyCharacterController>();
            m_AimIK = GetComponent<AimIK>();
            m_LookAtIK = GetComponent<LookAtIK>();
            m_FullBodyBipedIK = GetComponent<FullBodyBipedIK>();
            var animator = GetComponent<Animator>();
            m_LeftHand = animator.GetBoneTransform(HumanBodyBones.LeftHand);
            m_RightHand = animator.GetBoneTransform(HumanBodyBones.RightHand);
            // Hand effectors exist only with FullBodyBipedIK, so they stay null without it.
            if (m_FullBodyBipedIK != null) {
                m_LeftHandEffector = m_FullBodyBipedIK.solver.leftHandEffector;
                m_RightHandEffector = m_FullBodyBipedIK.solver.rightHandEffector;
            }
        }
        
        /// <summary>
        /// Register for events.
        /// </summary>
        private void OnEnable()
        {
            EventHandler.RegisterEvent(m_GameObject, "OnDeath", OnDeath);
            EventHandler.RegisterEvent<Item>(m_GameObject, "OnInventoryPrimaryItemChange", OnPrimaryItemChange);
        }
        
        /// <summary>
        /// Unregister for events.
        /// </summary>
        private void OnDisable()
        {
            EventHandler.UnregisterEvent(m_GameObject, "OnDeath", OnDeath);
            EventHandler.UnregisterEvent<Item>(m_GameObject, "OnInventoryPrimaryItemChange", OnPrimaryItemChange);
        }
        
        /// <summary>
        /// Retrieve the shared fields and properties.
        /// </summary>
        private void Start()
        {
            // Available to the shared properties/methods.
            SharedManager.InitializeSharedFields(gameObject, this);
            // If the puppet cannot control the look direction then the camera should control it.
            if (!m_IndependentLook.Invoke()) {
                // When look direction isn't independent, the fields are filled a second time from
                // the camera's object.
                SharedManager.InitializeSharedFields(Utility.FindCamera(m_GameObject).gameObject, this);
            }

            // The target is a new root-level object named after the character.
            m_Target = new GameObject(gameObject.name + " Target").transform;
            if (m_AimIK != null) {
                m_AimIK.solver.target = m_Target;
                // The component is disabled because its solver is updated manually in Update.
                m_AimIK.enabled = false;
            }
            if (m_LookAtIK != null) {
                m_LookAtIK.solver.target = m_Target;
            }
            if (m_FullBodyBipedIK != null) {
                // OnPostFBIK fires after each manual FullBodyBipedIK solve.
                m_FullBodyBipedIK.solver.OnPostUpdate += OnPostFBIK;
                m_FullBodyBipedIK.enabled = false;
            }
        }

        /// <summary>
        /// Mark as a fixed update frame.
        /// </summary>
        private void FixedUpdate()
        {
            m_FixedFrame = true;
        }
        
        /// <summary>
        /// Apply IK.
        /// </summary>
        private void Update()
        {
            // Update the look targets once per frame.
            if (!m_FixedFrame || m_DominantHand == null) {
                return;
            }
            // Clearing the flag consumes this physics step.
            m_FixedFrame = false;

            var primaryItem = m_CurrentPrimaryItem.Get();
            // The dominant hand can't be aimed at the target if there isn't a primary item.
            var aim = m_Controller.Aiming && m_CanUseIK.Invoke(1) && m_CanUseItem.Invoke() && primaryItem != null;
            if (m_TargetLookPosition != null) {
                // Apply the look direction to all of the IK components.
                m_Target.position = m_TargetLookPosition.Invoke();

                // If the primary item can be aimed then the dominant hand should look down the primary item.
                if (aim) {
                    // The off hand's offset is taken in the dominant hand's local space before
                    // AimIK moves the item. For example, an off hand 0.3 units along the dominant
                    // hand's local forward ends up 0.3 along its new forward.
                    var dominantRelativeDirection = m_DominantHand.InverseTransformDirection(m_NonDominantHand.position - m_DominantHand.position);
                    m_NonDominantRelativeRotation = Quaternion.Inverse(m_DominantHand.rotation) * m_NonDominantHand.rotation;
                    m_AimIK.solver.transform = primaryItem.transform;
                    m_AimIK.solver.Update();
                    // The stored offset is converted back to world space after the aim, so the off
                    // hand follows the turned dominant hand.
                    m_NonDominantHandEffector.position = m_DominantHand.position + m_DominantHand.TransformDirection(dominantRelativeDirection);
                    m_NonDominantHandEffector.positionWeight = 1;
                    m_DominantHandEffector.position = m_DominantHand.position;
                    m_DominantHandEffector.positionWeight = 1;
                    // Index 0 selects LeftArm and anything else RightArm, and full weight keeps
                    // the dominant hand's rotation as AimIK left it.
                    m_FullBodyBipedIK.solver.GetLimbMapping(m_DominantHandIndex == 0 ? FullBodyBipedChain.LeftArm : FullBodyBipedChain.RightArm).maintainRotationWeight = 1;
                }
                // The dominant hand isn't looking down.
                else if (m_NonDominantHandEffector != null) {
                    m_NonDominantHandEffector.positionWeight = 0;
                    m_DominantHandEffector.positionWeight = 0;
                }
            }
            // FullBodyBipedIK is solved on every processed frame, even without a look position or
            // aiming.
            if (m_FullBodyBipedIK != null) {
                m_FullBodyBipedIK.solver.Update();
            }
        }
        
        /// <summary>
        /// IK has updated.
        /// </summary>
        private void OnPostFBIK()
        {
            if (m_DominantHand == null || m_NonDominantHandEffector == null || m_NonDominantHandEffector.positionWeight == 0) {
                return;
            }

            // Ensure the rotation of the non dominant hand continues to match the rotation of the dominant hand.
            m_NonDominantHand.rotation = m_DominantHand.rotation * m_NonDominantRelativeRotation;
        }
        
        /// <summary>
        /// A new primary item has been equipped.
        /// </summary>
        /// <param name="item">The newly equipped primary item.</param>
        private void OnPrimaryItemChange(Item item)
        {
            // Cache which hand should be the dominant hand and which should be the non dominant hand.
            if (item != null) {
                var handTransform = item.HandTransform;
                // Only the left hand bone counts as left; any other hand transform is treated as
                // right.
                m_DominantHandIndex = handTransform.Equals(m_LeftHand) ? 0 : 1;
                m_NonDominantHandIndex = m_DominantHandIndex == 0 ? 1 : 0;
                m_DominantHand = handTransform;
                m_NonDominantHand = m_DominantHandIndex == 1 ? m_LeftHand : m_RightHand;
                m_DominantHandEffector = m_DominantHandIndex == 0 ? m_LeftHandEffector : m_RightHandEffector;
                m_NonDominantHandEffector = m_NonDominantHandIndex == 0 ? m_LeftHandEffector : m_RightHandEffector;
            } else {
                // Nulling the hands makes Update and OnPostFBIK return early, and the effectors
                // keep their last values.
                m_DominantHandIndex = m_NonDominantHandIndex = -1;
                m_DominantHand = m_NonDominantHand = null;
            }
        }
        
        /// <summary>
        /// The character has died.
        /// </summary>
        private void OnDeath()
        {
            // Disabling stops Update and FixedUpdate and runs OnDisable, which unregisters
            // OnDeath. OnRespawn is registered only while dead.
            enabled = false;
            EventHandler.RegisterEvent(m_GameObject, "OnRespawn", OnRespawn);
        }

        /// <summary>
        /// The character has respawned.
        /// </summary>
        private void OnRespawn()
        {
            // Enabling runs OnEnable, which registers OnDeath again, and unregistering here makes
            // OnRespawn run once per death.
            enabled = true;
            EventHandler.UnregisterEvent(m_GameObject, "OnRespawn", OnRespawn);
        }
    }
}
