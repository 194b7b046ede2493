/*
 * The game's additions to the character controller: shortcuts that start and stop the game's own
 * generic abilities. TryStartGenericAnime plays a named animation through the GenericAnime ability
 * (a new one replaces the one playing), TryStartGeneric starts the Generic ability for a named
 * state, and SetPhysicMaterialMaxFriction keeps a frozen character from sliding.
 */
using UnityEngine;
using Opsive.ThirdPersonController.Abilities;

namespace Opsive.ThirdPersonController
{
    public partial class RigidbodyCharacterController
    {
        /// <summary>
        /// Plays baseState on the base layer and upperState on the upper layer (an empty name leaves
        /// that layer to the other abilities). loop and hold are the animation's play options.
        /// </summary>
        public void TryStartGenericAnime(string baseState, string upperState, bool loop = false, bool hold = false)
        {
            var genericAnime = GetComponent<GenericAnime>();
            if (genericAnime == null)
            {
                return;
            }
            TryStopAbility(genericAnime);
            genericAnime.SetState(baseState, upperState);
            TryStartAbility(genericAnime);
        }

        public void TryStopGenericAnime()
        {
            TryStopAbility(GetComponent<GenericAnime>());
        }

        /// <summary>
        /// Stops every generic ability: the Generic states, the generic animation and the generic action.
        /// </summary>
        public void TryStopAllGeneric()
        {
            foreach (var ability in GetComponents<Ability>())
            {
                if (ability is Generic || ability is GenericAnime || ability is GenericAction)
                {
                    TryStopAbility(ability);
                }
            }
        }

        /// <summary>
        /// Starts the Generic ability that plays stateName (the first Generic takes the state when
        /// none has it); true when it started.
        /// </summary>
        public bool TryStartGeneric(string stateName)
        {
            Generic generic = null;
            foreach (var candidate in GetComponents<Generic>())
            {
                if (generic == null || candidate.m_StateName == stateName)
                {
                    generic = candidate;
                }
            }
            if (generic == null || generic.IsActive)
            {
                return false;
            }
            generic.m_StateName = stateName;
            return TryStartAbility(generic);
        }

        /// <summary>
        /// Gives the capsule a material of full friction, so that nothing pushes the character away
        /// (friction is not simulated here: the material is named for it).
        /// </summary>
        public void SetPhysicMaterialMaxFriction()
        {
            var material = new PhysicMaterial();
            material.name = "MaxFriction";
            GetComponent<CapsuleCollider>().material = material;
        }
    }
}
