// Stand-in for Control Freak 2 (ControlFreak2.CF2Input): no touch controls, so nothing is ever pressed or moved.
namespace ControlFreak2
{
    public static class CF2Input
    {
        public static float GetAxis(string axisName)
        {
            return 0f;
        }
    }
}
