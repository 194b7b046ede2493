// Stand-in for cameras, lights, renderers, materials, meshes, particles and culling groups: they keep their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    internal static class RenderingNamespace
    {
    }
}

namespace UnityEngine
{
    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam.enabled && cam.gameObject.activeInHierarchy && cam.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // In front, within the far clip plane and inside the screen's picture.
        internal bool InView(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return p.z > 0f && p.z <= farClipPlane && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            float halfH = Math.Max(p.z, 0.0001f) * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            float halfW = halfH * aspect;
            float x = (p.x / halfW + 1f) * 0.5f * Screen.width;
            float y = (p.y / halfH + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, p.z);
        }
    }

    public class Light : Behaviour
    {
        public LightShadows shadows;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float intensity = 1f;
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public Color color
        {
            get
            {
                Color c;
                return m_Colors.TryGetValue("_Color", out c) ? c : new Color(1f, 1f, 1f, 1f);
            }
            set { SetColor("_Color", value); }
        }

        public bool HasProperty(string name)
        {
            // "_Color" and any name set earlier count as present here, whereas Unity answers from
            // the material's shader, so setting a value under a name the shader lacks does not
            // make it present there.
            return name == "_Color" || m_Colors.ContainsKey(name) || m_Floats.ContainsKey(name);
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }
    }

    public class Mesh : Object
    {
        private string[] m_BlendShapeNames = new string[0];

        /// <summary>
        /// This is always zero here because nothing fills the names, so GetBlendShapeName throws
        /// for every index, unlike a Unity mesh, which reports the blend shapes it was imported
        /// with.
        /// </summary>
        public int blendShapeCount
        {
            get { return m_BlendShapeNames.Length; }
        }

        public string GetBlendShapeName(int shapeIndex)
        {
            return m_BlendShapeNames[shapeIndex];
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Callers can set this here, whereas in Unity it is read-only and set by rendering.
        /// </summary>
        [field: NonSerialized] public bool isVisible { get; set; }
        [NonSerialized] internal bool m_Seen, m_Told;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public bool updateWhenOffscreen;
        private readonly Dictionary<int, float> m_Weights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value)
        {
            m_Weights[index] = value;
        }

        public float GetBlendShapeWeight(int index)
        {
            float v;
            return m_Weights.TryGetValue(index, out v) ? v : 0f;
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[2];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(value, 0)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
        }
    }

    public class ParticleSystem : Component
    {
        private bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public class OcclusionPortal : Component
    {
        public bool open = true;
    }

    public struct CullingGroupEvent
    {
        public int index;
        public bool isVisible;
        public int currentDistance;
    }

    public class CullingGroup : IDisposable
    {
        public delegate void StateChanged(CullingGroupEvent sphere);

        public Camera targetCamera;
        public StateChanged onStateChanged;
        private BoundingSphere[] m_Spheres = new BoundingSphere[0];
        private int m_Count;
        private float[] m_Distances = new float[0];
        private Transform m_Reference;

        public void SetBoundingSpheres(BoundingSphere[] array)
        {
            m_Spheres = array;
            m_Count = array.Length;
        }

        public void SetBoundingSphereCount(int count)
        {
            m_Count = count;
        }

        public void SetBoundingDistances(float[] distances)
        {
            m_Distances = distances;
        }

        public void SetDistanceReferencePoint(Transform transform)
        {
            m_Reference = transform;
        }

        public void Dispose()
        {
            onStateChanged = null;
            m_Spheres = new BoundingSphere[0];
            m_Count = 0;
        }
    }
}
