namespace Opsive.ThirdPersonController
{
    /// <summary>
    /// Specifies that the object is an object target that can be interacted with.
    /// </summary>
    public interface IInteractableTarget 
    {
        /// <summary>
        /// Is the target ready for interaction?
        /// </summary>
        /// <returns>True if the target can be interacted with.</returns>
        bool IsInteractionReady();

        /// <summary>
        /// Triggers the target's interaction.
        /// </summary>
        void Interact();
    }
}
