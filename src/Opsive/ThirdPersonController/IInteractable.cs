using UnityEngine;

namespace Opsive.ThirdPersonController
{
    /// <summary>
    /// Interface which defines the different interactable methods.
    /// </summary>
    public interface IInteractable
    {
        /// <summary>
        /// What is the ID of the interactable?
        /// </summary>
        /// <returns>The interactable object.</returns>
        int GetInteractableID();

        /// <summary>
        /// Can the interactable be interacted with by the interactor?
        /// </summary>
        /// <returns>True if the object can be interacted with.</returns>
        bool CanInteract();
        
        /// <summary>
        /// Does the interactable require the position of the agent interacting with it?
        /// </summary>
        /// <returns>True if the position is required.</returns>
        bool RequiresTargetInteractorPosition();

        /// <summary>
        /// What is the target rotation of the interactor objects transform when interacting with this object?
        /// </summary>
        /// <returns>The rotation that the other objects transform should rotate to.</returns>
        Quaternion GetTargetInteractorRotation();

        /// <summary>
        /// Perform the object's interaction.
        /// </summary>
        void Interact();
    }
}
