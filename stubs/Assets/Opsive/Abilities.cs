// Stand-in for the Opsive TPC abilities: an ability is active from its start until it is stopped; the stock abilities the scripts name, with the little state they keep.
using System;
using UnityEngine;

namespace Opsive.ThirdPersonController.Abilities
{
    public abstract partial class Ability : MonoBehaviour
    {
        public enum AbilityStartType { Automatic, Manual, ButtonDown, DoublePress, LongPress }
        public enum AbilityStopType { Automatic, Manual, ButtonUp, ButtonToggle }

        public AbilityStartType StartType = AbilityStartType.Manual;
        public AbilityStopType StopType = AbilityStopType.Manual;
        public string InputName;
        [SerializeField] protected Sprite m_Indicator;

        protected RigidbodyCharacterController m_Controller;
        protected Transform m_Transform;
        protected Animator m_Animator;
        protected AnimatorMonitor m_AnimatorMonitor;
        private bool m_IsActive;

        public bool IsActive { get { return m_IsActive; } }

        protected virtual void Awake()
        {
            m_Controller = GetComponent<RigidbodyCharacterController>();
            m_Transform = transform;
            m_Animator = GetComponent<Animator>();
            m_AnimatorMonitor = GetComponent<AnimatorMonitor>();
        }

        protected virtual void Start()
        {
        }

        public virtual bool CanStartAbility() { return true; }
        public virtual bool CanStopAbility() { return true; }

        // Starts the ability without asking CanStartAbility (the controller's TryStartAbility asks);
        // the movement input given before does not carry into the ability.
        public void StartAbility()
        {
            if (m_IsActive)
            {
                return;
            }
            m_IsActive = true;
            if (m_Controller != null)
            {
                m_Controller.StopMovement();
            }
            AbilityStarted();
        }

        public void StopAbility()
        {
            if (!m_IsActive)
            {
                return;
            }
            m_IsActive = false;
            AbilityStopped();
        }

        protected virtual void AbilityStarted()
        {
            if (m_AnimatorMonitor != null)
            {
                m_AnimatorMonitor.DetermineStates();
            }
        }

        protected virtual void AbilityStopped()
        {
            if (m_AnimatorMonitor != null)
            {
                m_AnimatorMonitor.DetermineStates();
            }
        }

        public virtual string GetDestinationState(int layer) { return string.Empty; }
        public virtual bool Move() { return true; }
        public virtual bool UpdateMovement() { return true; }
        public virtual bool UpdateRotation() { return true; }

        // No walking animation here: the character is put on the target at once and the arrival callback runs.
        protected void MoveToTarget(Vector3 targetPosition, Quaternion targetRotation, float minMoveSpeed, Action onArrived)
        {
            m_Controller.SetPosition(targetPosition);
            m_Controller.SetRotation(targetRotation);
            if (onArrived != null)
            {
                onArrived();
            }
        }
    }

    public partial class Die : Ability
    {
    }

    public partial class Dive : Ability
    {
        [SerializeField] protected float m_MinDiveDepth = 1f;
    }

    public class Fall : Ability
    {
    }

    // Plays the animator state m_StateName; without clip lengths, the animation's end comes after m_Duration seconds
    // (with no state named, nothing plays, so no end stops it).
    public class Generic : Ability
    {
        public string m_StateName;
        [SerializeField] protected float m_Duration = 1f;
        private ScheduledEvent m_EndEvent;

        public override string GetDestinationState(int layer)
        {
            return layer == 0 ? m_StateName : string.Empty;
        }

        protected override void AbilityStarted()
        {
            base.AbilityStarted();
            if (!string.IsNullOrEmpty(m_StateName))
            {
                m_EndEvent = Scheduler.Schedule(m_Duration, StopAbility);
            }
        }

        protected override void AbilityStopped()
        {
            Scheduler.Cancel(m_EndEvent);
            base.AbilityStopped();
        }
    }

    public class PickupItem : Ability
    {
    }

    // Mounts m_RideableObject: the character sits on it (as its child) until the ability stops.
    public partial class Ride : Ability
    {
        public RideableObject m_RideableObject;
        private Transform m_Parent;

        public override bool CanStartAbility()
        {
            return m_RideableObject != null && !m_RideableObject.isRiding;
        }

        protected override void AbilityStarted()
        {
            m_RideableObject.isRiding = true;
            m_Parent = m_Transform.parent;
            m_Transform.SetParent(m_RideableObject.transform);
            m_Controller.SetPosition(m_RideableObject.transform.position);
            m_Controller.SetRotation(m_RideableObject.transform.rotation);
            base.AbilityStarted();
        }

        protected override void AbilityStopped()
        {
            m_Transform.SetParent(m_Parent);
            m_RideableObject.isRiding = false;
            base.AbilityStopped();
        }
    }

    public class Swim : Ability
    {
    }

    public class DamageVisualization : Ability
    {
        public enum DamageType { None, Fire }
    }
}
