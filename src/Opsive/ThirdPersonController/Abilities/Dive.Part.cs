/*
 * The game's addition to the Dive ability: the character maker sets the water depth from which a
 * made character may dive.
 */
namespace Opsive.ThirdPersonController.Abilities
{
    public partial class Dive
    {
        public void SetMinDiveDepth(float depth)
        {
            m_MinDiveDepth = depth;
        }
    }
}
