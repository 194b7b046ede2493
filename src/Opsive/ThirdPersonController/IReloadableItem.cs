namespace Opsive.ThirdPersonController
{
    /// <summary>
    /// Lets other components know that the item can reload.
    /// </summary>
    public interface IReloadableItem
    {
        /// <summary>
        /// Returns the input name that starts the reload action.
        /// </summary>
        /// <returns>The input name that starts the reload action.</returns>
        string GetReloadInputName();

        /// <summary>
        /// Tries to start the reload action.
        /// </summary>
        /// <returns>True if the reload action was sucessful</returns>
        bool TryStartReload();

        /// <summary>
        /// Is the item currently reloading?
        /// </summary>
        /// <returns>True if the item is currently reloading.</returns>
        bool IsReloading();

        /// <summary>
        /// Called when the recoil is completed and the reload should be stopped.
        /// </summary>
        void TryStopReload();
    }
}
