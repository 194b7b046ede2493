// Stand-in for UnityEngine.BoundingSphere: a position and radius for CullingGroup.
namespace UnityEngine
{
    public struct BoundingSphere
    {
        public Vector3 position;
        public float radius;
    }
}
