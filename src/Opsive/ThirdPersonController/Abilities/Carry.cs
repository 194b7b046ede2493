/*
 * Carrying a loose object in front of the character: the action input picks up the nearest body
 * ahead on the carry layers (a rigid body that is not fixed), holds it before the chest while the
 * character walks, and the action input again puts it down where the character stands.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController.Abilities
{
    public class Carry : Ability
    {
        [Tooltip("The layers of the objects that can be carried")]
        [SerializeField] protected LayerMask m_CarryLayer;
        [Tooltip("The distance away from the object that the character can pick it up")]
        [SerializeField] protected float m_PickupDistance = 1f;
        [Tooltip("Where the object is held, relative to the character")]
        [SerializeField] protected Vector3 m_HoldOffset = new Vector3(0f, 1f, 0.5f);

        private Rigidbody m_CarryObject;
        private Transform m_CarryParent;

        public override bool CanStartAbility()
        {
            if (!enabled || IsActive)
            {
                return false;
            }
            RaycastHit hit;
            if (Physics.Raycast(m_Transform.position + Vector3.up * m_HoldOffset.y, m_Transform.forward, out hit, m_PickupDistance, m_CarryLayer.value))
            {
                Rigidbody body = hit.collider.GetComponentInParent<Rigidbody>();
                if (body != null && !body.isKinematic)
                {
                    m_CarryObject = body;
                    return true;
                }
            }
            return false;
        }

        protected override void AbilityStarted()
        {
            base.AbilityStarted();
            m_CarryParent = m_CarryObject.transform.parent;
            m_CarryObject.isKinematic = true;
            m_CarryObject.transform.SetParent(m_Transform);
            m_CarryObject.transform.localPosition = m_HoldOffset;
            m_CarryObject.transform.localRotation = Quaternion.identity;
        }

        public override string GetDestinationState(int layer)
        {
            if (layer != m_AnimatorMonitor.UpperLayerIndex)
            {
                return string.Empty;
            }
            return "Carry";
        }

        protected override void AbilityStopped()
        {
            base.AbilityStopped();
            if (m_CarryObject != null)
            {
                m_CarryObject.transform.SetParent(m_CarryParent);
                m_CarryObject.transform.position = m_Transform.position + m_Transform.forward * m_HoldOffset.z;
                m_CarryObject.isKinematic = false;
                m_CarryObject = null;
            }
        }
    }
}
