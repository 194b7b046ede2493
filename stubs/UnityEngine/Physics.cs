// Stand-in for the physics components and queries: bodies and colliders keep their values; no simulation; rays hit nothing; overlaps test collider positions.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }

    public class PhysicMaterial : Object
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic && mode == ForceMode.Impulse)
            {
                velocity = velocity + force / mass;
            }
        }

        public void ResetInertiaTensor()
        {
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[1];
        private GameObject m_GameObject;
        private Transform m_Transform;

        public GameObject gameObject
        {
            get
            {
                if (m_GameObject != null)
                {
                    return m_GameObject;
                }
                return collider != null ? collider.gameObject : null;
            }
            set { m_GameObject = value; }
        }

        public Transform transform
        {
            get
            {
                if (m_Transform != null)
                {
                    return m_Transform;
                }
                GameObject go = gameObject;
                return go != null ? go.transform : null;
            }
            set { m_Transform = value; }
        }
    }

    public static class Physics
    {
        private static readonly HashSet<long> s_IgnoredLayers = new HashSet<long>();
        private static readonly HashSet<long> s_IgnoredPairs = new HashSet<long>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return false;
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
        {
            int n = 0;
            float r2 = radius * radius;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (n >= results.Length)
                {
                    break;
                }
                if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0
                    && (c.transform.position - position).sqrMagnitude <= r2)
                {
                    results[n++] = c;
                }
            }
            return n;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            Keep(s_IgnoredPairs, PairKey(collider1.GetInstanceID(), collider2.GetInstanceID()), ignore);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            Keep(s_IgnoredLayers, PairKey(layer1, layer2), true);
        }

        private static void Keep(HashSet<long> set, long key, bool on)
        {
            if (on)
            {
                set.Add(key);
            }
            else
            {
                set.Remove(key);
            }
        }

        private static long PairKey(int a, int b)
        {
            int lo = System.Math.Min(a, b);
            int hi = System.Math.Max(a, b);
            return ((long)lo << 32) ^ (uint)hi;
        }
    }
}
