using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // The one helper for the scenes' repeated shapes. While a scene is built every object is held inactive, so that,
    // as in Unity, Awake runs only when the whole scene is in place (Activate, at the end of a builder).
    public static partial class Kit
    {
        static readonly List<KeyValuePair<GameObject, bool>> building = new List<KeyValuePair<GameObject, bool>>();

        // A scene object; parent may be null. active is its own activeSelf once the scene is in place.
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var g = new GameObject(name);
            g.SetActive(false);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            building.Add(new KeyValuePair<GameObject, bool>(g, active));
            return g;
        }

        public static T Add<T>(GameObject g) where T : Component
        {
            return g.AddComponent<T>();
        }

        // An object with one component of type T (and the component returned).
        public static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        // A UI element: an object with a RectTransform and the widget T.
        public static T Ui<T>(string name, GameObject parent, bool active = true) where T : Component
        {
            GameObject g = Obj(name, parent, active);
            g.AddComponent<RectTransform>();
            return g.AddComponent<T>();
        }

        // A button with a label; onClick calls the action, as a listener wired in the inspector would.
        public static Button Button(string name, GameObject parent, Action onClick, string label = null, bool active = true)
        {
            Button b = Ui<Button>(name, parent, active);
            Ui<Text>("Text", b.gameObject).text = label ?? name;
            if (onClick != null) b.onClick.AddListener(() => onClick());
            return b;
        }

        // Sets an inspector value, private [SerializeField] fields included.
        public static void Set(object target, string member, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + member);
        }

        // Puts the built scene in place: every object takes its own active state, then the roots wake in order.
        public static void Activate()
        {
            var roots = new List<KeyValuePair<GameObject, bool>>();
            foreach (var pair in building)
            {
                if (pair.Key.transform.parent == null) roots.Add(pair);
                else pair.Key.SetActive(pair.Value);
            }
            building.Clear();
            foreach (var pair in roots) pair.Key.SetActive(pair.Value);
        }
    }
}
