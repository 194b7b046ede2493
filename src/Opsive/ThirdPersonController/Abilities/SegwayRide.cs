/*
 * Riding a segway of the obstacle course (SyogaibutuManager.Segways). The action input starts it
 * next to a free segway: the character steps onto it, the segway records its rider, and from then
 * on the segway goes wherever the character is moved. It stops by the action input again or when
 * the rider is knocked off (a car or a bomb hitting the segway). While riding, the course shows its
 * current check point.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController.Abilities
{
    public class SegwayRide : Ability
    {
        [Tooltip("The distance away from the segway that the character can get on")]
        [SerializeField] protected float m_RideDistance = 1.5f;
        [Tooltip("The height of the segway's standing board")]
        [SerializeField] protected float m_StandHeight = 0.2f;

        private SegwayController m_Segway;

        public override bool CanStartAbility()
        {
            if (!enabled || IsActive || SyogaibutuManager.Instance == null)
            {
                return false;
            }
            m_Segway = null;
            float nearest = m_RideDistance;
            var segways = SyogaibutuManager.Instance.Segways;
            for (int i = 0; i < segways.Count; i++)
            {
                if (segways[i] == null || !segways[i].activeInHierarchy)
                {
                    continue;
                }
                SegwayController segway = segways[i].GetComponent<SegwayController>();
                if (segway == null || !segway.enabled || segway.RidingCharacter != null)
                {
                    continue;
                }
                float distance = Vector3.Distance(m_Transform.position, segways[i].transform.position);
                if (distance <= nearest)
                {
                    nearest = distance;
                    m_Segway = segway;
                }
            }
            return m_Segway != null;
        }

        protected override void AbilityStarted()
        {
            base.AbilityStarted();
            m_Segway.RidingCharacter = gameObject;
            Transform segwayTransform = m_Segway.transform;
            m_Controller.SetPosition(segwayTransform.position + Vector3.up * m_StandHeight);
            m_Controller.SetRotation(segwayTransform.rotation);
            CheckPointShow(true);
        }

        public override string GetDestinationState(int layer)
        {
            if (layer != m_AnimatorMonitor.BaseLayerIndex && layer != m_AnimatorMonitor.UpperLayerIndex)
            {
                return string.Empty;
            }
            return "Segway";
        }

        /// <summary>
        /// The segway follows its rider.
        /// </summary>
        private void LateUpdate()
        {
            if (!IsActive || m_Segway == null)
            {
                return;
            }
            m_Segway.transform.position = m_Transform.position - Vector3.up * m_StandHeight;
            m_Segway.transform.rotation = m_Transform.rotation;
        }

        protected override void AbilityStopped()
        {
            base.AbilityStopped();
            if (m_Segway != null)
            {
                m_Segway.RidingCharacter = null;
                m_Segway = null;
            }
            CheckPointShow(false);
        }

        /// <summary>
        /// Shows or hides the course's current check point; after the goal there is none left.
        /// </summary>
        private void CheckPointShow(bool bl)
        {
            if (SyogaibutuManager.Instance != null && !SyogaibutuManager.Instance.Goaled)
            {
                SyogaibutuManager.Instance.SegwayRide(bl);
            }
        }
    }
}
