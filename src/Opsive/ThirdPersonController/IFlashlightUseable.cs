namespace Opsive.ThirdPersonController
{
    /// <summary>
    /// Lets other components know that the item can toggle the flashlight on and off.
    /// </summary>
    public interface IFlashlightUseable
    {
        /// <summary>
        /// Returns the input name that enables the flashlight.
        /// </summary>
        /// <returns>The input name that enables the flashlight.</returns>
        string GetToggleFlashlightInputName();

        /// <summary>
        /// Toggles the flashlight.
        /// </summary>
        void ToggleFlashlight();

        /// <summary>
        /// Activates the flashlight when the item is aiming.
        /// </summary>
        /// <param name="activate">Should the flashlight be activated on aim?</param>
        void ActivateFlashlightOnAim(bool activate);
    }
}
