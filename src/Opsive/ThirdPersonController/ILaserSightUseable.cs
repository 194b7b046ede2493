namespace Opsive.ThirdPersonController
{
    /// <summary>
    /// Lets other components know that the item can toggle the laser sight on and off.
    /// </summary>
    public interface ILaserSightUseable
    {
        /// <summary>
        /// Returns the input name that enables the laser sight.
        /// </summary>
        /// <returns>The input name that enables the laser sight.</returns>
        string GetToggleLaserSightInputName();

        /// <summary>
        /// Toggles the laser sight.
        /// </summary>
        void ToggleLaserSight();

        /// <summary>
        /// Activates the laser sight when the item is aiming.
        /// </summary>
        /// <param name="activate">Should the laser sight be activated on aim?</param>
        void ActivateLaserSightOnAim(bool activate);
    }
}
