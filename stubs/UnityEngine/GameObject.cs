// Stand-in for UnityEngine.GameObject: components, tags, layers, active state, finds and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object", false)
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset, bool rect = false)
        {
            m_Name = name;
            m_Asset = asset;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) Engine.Register(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here, and null becomes Untagged, whereas Unity raises an error
            // for a tag that is not defined in the project's tag settings.
            set { m_Tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// Any int is kept here, whereas Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (true)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                    if (t.m_Parent == null) return !t.m_GameObject.m_Asset;
                    t = t.m_Parent;
                }
            }
        }

        internal bool IsAsset
        {
            get { return m_Transform.root.m_GameObject.m_Asset; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag)
        {
            // An undefined tag simply compares false here, whereas Unity logs an error for a tag
            // that is not defined.
            return m_Tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return null;
            if (componentType == typeof(RectTransform))
            {
                if (!(m_Transform is RectTransform)) m_Transform.ReplaceWith(new RectTransform());
                return m_Transform;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: cannot add a component of type " + componentType);
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            Engine.FillEmpty(c);
            m_Components.Add(c);
            Engine.Refresh(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(this, list, false, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, list, true, includeInactive, false);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, list, true, includeInactive, true);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                T c = t.m_GameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (includeInactive || t.m_GameObject.activeInHierarchy) Collect(t.m_GameObject, list, false, true, true);
            }
            return list.ToArray();
        }

        static bool Collect<T>(GameObject go, List<T> list, bool deep, bool includeInactive, bool all)
        {
            if (!includeInactive && deep && !go.activeInHierarchy) return false;
            foreach (Component c in go.m_Components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                    if (!all) return true;
                }
            }
            if (!deep) return false;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if (Collect(child.m_GameObject, list, true, includeInactive, all) && !all) return true;
            }
            return false;
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            List<string> segs = new List<string>();
            foreach (string p in parts)
            {
                if (p.Length > 0) segs.Add(p);
            }
            if (segs.Count == 0) return null;
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                int i = segs.Count - 1;
                while (i >= 0 && t != null && t.m_GameObject.m_Name == segs[i])
                {
                    t = t.m_Parent;
                    i--;
                }
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, and so null from the
            // single-object finds, whereas Unity throws for it.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (go.activeInHierarchy && go.m_Tag == tag) found.Add(go);
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!(activeInHierarchy && Engine.Send(this, methodName, value)) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (GameObject go in SubTree())
            {
                if (go.activeInHierarchy && Engine.Send(go, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        internal List<GameObject> SubTree()
        {
            List<GameObject> list = new List<GameObject>();
            list.Add(this);
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].m_Transform.m_Children) list.Add(child.m_GameObject);
            }
            return list;
        }
    }
}
