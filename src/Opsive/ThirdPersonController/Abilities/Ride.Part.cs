/*
 * The game's addition to the Ride ability: the horse to mount is handed in from outside (the riding
 * club AI picks a free one), instead of being found in front of the character.
 */
namespace Opsive.ThirdPersonController.Abilities
{
    public partial class Ride
    {
        public void SetRideableObject(RideableObject rideableObject)
        {
            m_RideableObject = rideableObject;
        }
    }
}
