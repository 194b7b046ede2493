// Stand-in for the Opsive TPC character controller: keeps the movement state set on it, moves by the given input, runs its abilities (start/stop and their per-step hooks) and says when IK and items may be used.
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController.Abilities;

namespace Opsive.ThirdPersonController
{
    public partial class RigidbodyCharacterController : MonoBehaviour
    {
        // Metres per second for an input of 1, standing in for the root motion of the walk animation.
        private const float c_MoveSpeed = 1.5f;

        public PhysicMaterial GroundedIdleFrictionMaterial;
        public bool UseRootMotion = true;
        public bool ForceRootMotion { get; set; }
        public bool Aim { get; set; }
        public bool Aiming { get { return Aim; } }
        public bool Grounded { get; set; }
        public bool Moving { get; set; }
        public Vector3 InputVector { get; set; }
        public Vector3 RelativeInputVector { get; set; }
        public Vector3 Velocity { get; set; }
        public Vector3 RootMotionForce { get; set; }
        public CapsuleCollider CapsuleCollider { get; private set; }

        private void Awake()
        {
            CapsuleCollider = GetComponent<CapsuleCollider>();
            Grounded = true;
        }

        public void Move(float horizontalMovement, float forwardMovement, Quaternion lookRotation)
        {
            InputVector = new Vector3(horizontalMovement, 0, forwardMovement);
            RelativeInputVector = InputVector;
            Moving = InputVector.sqrMagnitude > 0.0001f;
            SetRotation(lookRotation);
            Velocity = transform.rotation * InputVector * c_MoveSpeed;
            SetPosition(transform.position + Velocity * Time.deltaTime);
        }

        public void StopMovement()
        {
            InputVector = RelativeInputVector = Velocity = Vector3.zero;
            Moving = false;
        }

        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        public void SetRotation(Quaternion rotation)
        {
            transform.rotation = rotation;
        }

        // IK may move a layer's bones unless an active ability plays its own state on that layer.
        public bool CanUseIK(int layer)
        {
            foreach (var ability in GetComponents<Ability>())
            {
                if (ability.IsActive && !string.IsNullOrEmpty(ability.GetDestinationState(layer)))
                {
                    return false;
                }
            }
            return true;
        }

        // An item can be used while no ability is active.
        public bool CanUseItem()
        {
            foreach (var ability in GetComponents<Ability>())
            {
                if (ability.IsActive)
                {
                    return false;
                }
            }
            return true;
        }

        public bool TryStartAbility(Ability ability)
        {
            if (ability == null || ability.IsActive || !ability.CanStartAbility())
            {
                return false;
            }
            ability.StartAbility();
            return true;
        }

        public bool TryStopAbility(Ability ability)
        {
            if (ability == null || !ability.IsActive || !ability.CanStopAbility())
            {
                return false;
            }
            ability.StopAbility();
            return true;
        }

        public void TryStopAllAbilities()
        {
            foreach (var ability in GetComponents<Ability>())
            {
                TryStopAbility(ability);
            }
        }

        // Each physics step the active abilities get their hooks, as the controller's own movement does.
        private void FixedUpdate()
        {
            foreach (var ability in new List<Ability>(GetComponents<Ability>()))
            {
                if (ability.IsActive && ability.Move() && ability.IsActive)
                {
                    ability.UpdateMovement();
                    ability.UpdateRotation();
                }
            }
        }
    }
}
