// Stand-in for the physics components and queries: bodies and colliders keep their values; no simulation; rays hit the nearest sphere, box or capsule (as its bounding sphere), line casts hit nothing; overlaps test collider positions.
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

        /// <summary>
        /// ForceMode.Force leaves velocity unchanged here, whereas Unity applies it as a force over
        /// the physics step. Impulse adds force / mass, so (0, 10, 0) on mass 2 adds (0, 5, 0).
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic && mode == ForceMode.Impulse)
            {
                velocity = velocity + force / mass;
            }
        }

        /// <summary>
        /// Empty here, whereas Unity recomputes the body's inertia tensor from its colliders.
        /// </summary>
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
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;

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
        /// <summary>
        /// Starts as one contact at the origin with a zero normal, whereas Unity's contacts are the
        /// points where the bodies touched.
        /// </summary>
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
            return Raycast(origin, direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        // The nearest enabled collider of an active object on the mask that the ray enters within maxDistance; a
        // collider holding the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero)
            {
                return false;
            }
            hitInfo.distance = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0
                    || (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore))
                {
                    continue;
                }
                float t;
                Vector3 normal;
                if (Intersect(c, origin, dir, out t, out normal) && t <= hitInfo.distance)
                {
                    hitInfo.collider = c;
                    hitInfo.distance = t;
                    hitInfo.point = origin + dir * t;
                    hitInfo.normal = normal;
                }
            }
            if (hitInfo.collider == null)
            {
                hitInfo = new RaycastHit();
                return false;
            }
            return true;
        }

        private static bool Intersect(Collider c, Vector3 origin, Vector3 dir, out float t, out Vector3 normal)
        {
            Transform tr = c.transform;
            t = 0f;
            normal = Vector3.zero;
            BoxCollider box = c as BoxCollider;
            if (box != null)
            {
                // Slabs in the box's own space; the ray keeps its world parameter there.
                Vector3 lo = tr.InverseTransformPoint(origin) - box.center;
                Vector3 ld = tr.InverseTransformPoint(origin + dir) - box.center - lo;
                float[] o = { lo.x, lo.y, lo.z };
                float[] d = { ld.x, ld.y, ld.z };
                float[] size = { box.size.x, box.size.y, box.size.z };
                float enter = float.NegativeInfinity;
                float exit = float.PositiveInfinity;
                float[] face = new float[3];
                for (int i = 0; i < 3; i++)
                {
                    float half = size[i] * 0.5f;
                    if (Mathf.Abs(d[i]) < 1e-6f)
                    {
                        if (o[i] < -half || o[i] > half)
                        {
                            return false;
                        }
                        continue;
                    }
                    float t1 = (-half - o[i]) / d[i];
                    float t2 = (half - o[i]) / d[i];
                    if (System.Math.Min(t1, t2) > enter)
                    {
                        enter = System.Math.Min(t1, t2);
                        face = new float[3];
                        face[i] = d[i] > 0 ? -1f : 1f;
                    }
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter < 0f || enter > exit)
                {
                    return false;
                }
                t = enter;
                normal = tr.TransformDirection(new Vector3(face[0], face[1], face[2]));
                return true;
            }
            float radius;
            Vector3 centre;
            Vector3 s = tr.lossyScale;
            float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            SphereCollider sphere = c as SphereCollider;
            CapsuleCollider capsule = c as CapsuleCollider;
            if (sphere != null)
            {
                centre = tr.TransformPoint(sphere.center);
                radius = sphere.radius * scale;
            }
            else if (capsule != null)
            {
                centre = tr.TransformPoint(capsule.center);
                // With radius 0.5 and height 2 the sphere has radius 1, so a ray passing 0.8 from
                // the centre, square to the capsule's axis, hits here though it misses the capsule
                // in Unity.
                radius = Mathf.Max(capsule.radius, capsule.height * 0.5f) * scale;
            }
            else
            {
                return false;
            }
            Vector3 m = origin - centre;
            float b = Vector3.Dot(m, dir);
            float q = m.sqrMagnitude - radius * radius;
            if (q <= 0f || b > 0f || b * b - q < 0f)
            {
                return false;
            }
            t = -b - (float)System.Math.Sqrt(b * b - q);
            normal = (origin + dir * t - centre).normalized;
            return true;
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
                // A box collider of size 10 whose pivot is 3 from the centre of a radius-1 query
                // is left out here, though in Unity its shape overlaps the sphere.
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
