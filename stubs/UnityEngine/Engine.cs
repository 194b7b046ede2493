// The frame loop of the engine stand-in (not a Unity API): messages by name, Start/Update order, invokes,
// coroutines, end-of-frame destroys, scene loads, Instantiate copies. Used by the player and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        class InvokeCall
        {
            public MonoBehaviour Target;
            public string Method;
            public double Due;
            public float Repeat;
            public bool Dead;
        }

        class PendingDestroy
        {
            public Object Target;
            public double Due;
        }

        // Set by the player: builds the named scene's objects (called at each scene load).
        public static Action<string> SceneBuilder;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        static readonly Dictionary<(Type, string, int, Type), MethodInfo> s_Methods = new Dictionary<(Type, string, int, Type), MethodInfo>();
        static string s_PendingScene;
        static AsyncOperation s_PendingOp;
        static int s_FixedStep;
        internal static string s_ActiveScene = "";

        // Every live scene object (active or not), in creation order; no prefabs or other assets.
        public static List<GameObject> AllGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && !go.IsAsset) list.Add(go);
            }
            return list;
        }

        // A prefab-like asset: never updated, not in the scene; Instantiate makes live copies.
        // Parent its children to it before adding their components.
        public static GameObject Prefab(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name, true);
            if (parent != null) go.m_Transform.SetParent(parent, false);
            return go;
        }

        // One frame of dt seconds (unscaled).
        public static void Frame(float dt)
        {
            if (dt < 0f) dt = 0f;
            Time.s_FrameCount++;
            Time.s_UnscaledDelta = dt;
            Time.s_Unscaled += dt;
            float d = Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
            Time.s_Delta = d;
            Time.s_Time += d;
            RunStarts();
            while (Time.fixedDeltaTime > 0f && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-6)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                s_FixedStep++;
                Time.s_InFixed = true;
                try
                {
                    CallAll("FixedUpdate");
                    Resume(1);
                }
                finally
                {
                    Time.s_InFixed = false;
                }
            }
            RunVisibility();
            CallAll("Update");
            RunInvokes();
            Resume(0);
            CallAll("LateUpdate");
            Resume(2);
            RunDestroys();
            RunSceneLoad();
        }

        // Frames of Time.fixedDeltaTime until that much game time has passed (when paused: that many unscaled seconds).
        public static void Run(float seconds)
        {
            float fdt = Time.fixedDeltaTime > 0f ? Time.fixedDeltaTime : 0.02f;
            double start = Time.s_Time;
            int planned = (int)Math.Ceiling(seconds / fdt - 1e-4);
            for (int frames = 0; frames < planned * 100 + 1; frames++)
            {
                if (Time.timeScale > 0f ? Time.s_Time - start >= seconds - 1e-5 : frames >= planned) break;
                Frame(fdt);
            }
        }

        // Destroys everything (DontDestroyOnLoad included), drops invokes, coroutines and pending loads, resets Time.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            }
            s_Objects.Clear();
            s_Invokes.Clear();
            s_Coroutines.Clear();
            s_Destroys.Clear();
            s_PendingScene = null;
            s_PendingOp = null;
            s_ActiveScene = "";
            s_FixedStep = 0;
            Time.ResetAll();
            Random.Reseed(1);
            Resources.s_Cache.Clear();
            Debug.unityLogger.logEnabled = true;
        }

        // Loads a scene at once (the player's first scene): destroys the scene objects and calls SceneBuilder.
        public static void LoadNow(string sceneName)
        {
            s_PendingScene = null;
            s_PendingOp = null;
            DoLoad(sceneName);
        }

        internal static void RequestScene(string sceneName, AsyncOperation op)
        {
            if (op == null)
            {
                s_PendingScene = sceneName;
                return;
            }
            op.m_Scene = sceneName;
            op.m_StartFrame = Time.s_FrameCount;
            s_PendingOp = op;
        }

        static void DoLoad(string sceneName)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_Asset) DestroyNow(go);
            }
            s_ActiveScene = sceneName;
            Time.s_LevelStart = Time.s_Time;
            if (SceneBuilder != null) SceneBuilder(sceneName);
            else Debug.LogWarning("Engine.SceneBuilder is not set: scene " + sceneName + " is empty.");
        }

        static void RunSceneLoad()
        {
            if (s_PendingScene != null)
            {
                string n = s_PendingScene;
                s_PendingScene = null;
                DoLoad(n);
                return;
            }
            AsyncOperation op = s_PendingOp;
            if (op == null || Time.s_FrameCount <= op.m_StartFrame) return;
            op.progress = 0.9f;
            if (!op.allowSceneActivation) return;
            s_PendingOp = null;
            DoLoad(op.m_Scene);
            op.progress = 1f;
            op.isDone = true;
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        static List<Component> Snapshot()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.activeInHierarchy) list.AddRange(go.m_Components);
            }
            return list;
        }

        static void RunStarts()
        {
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (Component c in Snapshot())
                {
                    if (c.m_Started || !c.m_Live || c.m_Destroyed) continue;
                    c.m_Started = true;
                    any = true;
                    Message(c, "Start");
                }
                if (!any) return;
            }
        }

        static void CallAll(string message)
        {
            foreach (Component c in Snapshot())
            {
                if (c.m_Live && c.m_Started && !c.m_Destroyed) Message(c, message);
            }
        }

        // A renderer is seen by the main camera when it is in front of it, within its far clip plane and inside the
        // picture; isVisible follows that when it changes (or holds what was set on it), and its object is told when
        // isVisible changes.
        static void RunVisibility()
        {
            // Only Camera.main and the object's pivot point are tested here, unlike Unity, which
            // checks the renderer's bounds against every camera, the scene view included; so a
            // renderer whose pivot is off screen but whose bounds show counts as unseen in this
            // stub.
            Camera cam = Camera.main;
            foreach (GameObject go in AllGameObjects())
            {
                foreach (Renderer r in go.GetComponents<Renderer>())
                {
                    bool seen = cam != null && r.enabled && go.activeInHierarchy && cam.InView(go.m_Transform.position);
                    if (seen != r.m_Seen) r.isVisible = r.m_Seen = seen;
                    if (r.isVisible == r.m_Told) continue;
                    r.m_Told = r.isVisible;
                    go.SendMessage(r.m_Told ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // Awake / OnEnable / OnDisable of a whole subtree after its active state may have changed.
        internal static void Refresh(GameObject go)
        {
            if (go.m_Destroyed || go.IsAsset) return;
            foreach (GameObject g in go.SubTree())
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (g.activeInHierarchy) Wake(c);
                    else Sleep(c, true);
                }
            }
        }

        // After a component was added or a Behaviour enabled/disabled.
        internal static void Refresh(Component c)
        {
            GameObject go = c.m_GameObject;
            if (go.m_Destroyed || go.IsAsset || !go.activeInHierarchy) return;
            if (IsEnabled(c)) Wake(c);
            else Sleep(c, false);
        }

        static bool IsEnabled(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.m_Enabled;
        }

        static void Wake(Component c)
        {
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Message(c, "Awake");
                if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            }
            if (!c.m_Live && IsEnabled(c))
            {
                c.m_Live = true;
                Message(c, "OnEnable");
            }
        }

        static void Sleep(Component c, bool objectInactive)
        {
            if (c.m_Live)
            {
                c.m_Live = false;
                Message(c, "OnDisable");
            }
            if (objectInactive && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add(new PendingDestroy { Target = obj, Due = Time.s_Time + Math.Max(0f, t) });
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 10; round++)
            {
                List<PendingDestroy> due = s_Destroys.FindAll(p => p.Due <= Time.s_Time + 1e-6);
                if (due.Count == 0) return;
                s_Destroys.RemoveAll(p => due.Contains(p));
                foreach (PendingDestroy p in due) DestroyNow(p.Target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = go.SubTree();
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray()) Sleep(c, true);
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c.m_Awoken && !c.m_Destroyed) Message(c, "OnDestroy");
                    }
                }
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) Forget(c);
                }
                Transform t = go.m_Transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
                s_Objects.RemoveAll(g => g.m_Destroyed);
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (comp != null)
            {
                if ((object)comp.m_GameObject != null)
                {
                    Sleep(comp, true);
                    if (comp.m_Awoken) Message(comp, "OnDestroy");
                    comp.m_GameObject.m_Components.Remove(comp);
                }
                Forget(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            c.m_Live = false;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            CancelInvokes(mb, null);
            StopCoroutines(mb, null, null);
        }

        // ---- messages by name ----

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo FindMethod(Type type, string name, int argc, Type argType)
        {
            var key = (type, name, argc, argType);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != argc) continue;
                    if (argc == 1 && !(argType == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType))) continue;
                    found = m;
                    break;
                }
            }
            s_Methods[key] = found;
            return found;
        }

        static object SafeInvoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        static void Message(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0, null);
            if (m == null) return;
            IEnumerator routine = SafeInvoke(c, m, null) as IEnumerator;
            MonoBehaviour mb = c as MonoBehaviour;
            if (routine != null && mb != null) StartCoroutine(mb, routine, name);
        }

        // Calls the named method on every component of go that has it (0 or 1 argument); true when one had it.
        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                Type type = c.GetType();
                MethodInfo m = value != null ? FindMethod(type, name, 1, value.GetType()) : null;
                object[] args = m != null ? new object[] { value } : null;
                if (m == null) m = FindMethod(type, name, 0, null);
                if (m == null && value == null)
                {
                    m = FindMethod(type, name, 1, null);
                    args = new object[] { null };
                }
                if (m == null) continue;
                any = true;
                IEnumerator routine = SafeInvoke(c, m, args) as IEnumerator;
                if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine, name);
            }
            return any;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeCall { Target = target, Method = method, Due = Time.s_Time + Math.Max(0f, time), Repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            foreach (InvokeCall i in s_Invokes)
            {
                if (ReferenceEquals(i.Target, target) && (method == null || i.Method == method)) i.Dead = true;
            }
            s_Invokes.RemoveAll(i => i.Dead);
        }

        internal static bool HasInvoke(MonoBehaviour target, string method)
        {
            return s_Invokes.Exists(i => !i.Dead && ReferenceEquals(i.Target, target) && (method == null || i.Method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall i in s_Invokes.ToArray())
            {
                if (i.Dead || i.Due > Time.s_Time + 1e-6) continue;
                if (Object.IsNull(i.Target))
                {
                    i.Dead = true;
                    continue;
                }
                if (i.Repeat > 0f) i.Due += i.Repeat;
                else i.Dead = true;
                MethodInfo m = FindMethod(i.Target.GetType(), i.Method, 0, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.Target.GetType().Name + "." + i.Method + " couldn't be called.");
                else SafeInvoke(i.Target, m, null);
            }
            s_Invokes.RemoveAll(i => i.Dead);
        }

        // ---- coroutines ----

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object value)
        {
            Type type = mb.GetType();
            MethodInfo m = value != null ? FindMethod(type, name, 1, value.GetType()) : FindMethod(type, name, 0, null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return SafeInvoke(mb, m, value != null ? new object[] { value } : null) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if ((object)owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_MethodName = name, m_Routine = routine };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which, string name)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (!ReferenceEquals(co.m_Owner, owner)) continue;
                if ((which == null && name == null) || ReferenceEquals(co, which) || ReferenceEquals(co.m_Routine, which)
                    || (name != null && co.m_MethodName == name)) co.m_Done = true;
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    co.m_Done = true;
                    return;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator)
                {
                    co.m_Stack.Push((IEnumerator)cur);
                    continue;
                }
                co.m_Wait = cur;
                co.m_YieldFrame = Time.s_FrameCount;
                co.m_YieldFixedStep = s_FixedStep;
                if (cur is WaitForSeconds) co.m_WaitUntil = Time.s_Time + ((WaitForSeconds)cur).m_Seconds;
                if (cur is WaitForSecondsRealtime) co.m_WaitUntil = Time.s_Unscaled + ((WaitForSecondsRealtime)cur).m_Seconds;
                return;
            }
        }

        // phase 0: after Update, 1: after a FixedUpdate step, 2: end of frame.
        static bool Ready(Coroutine co, int phase)
        {
            object w = co.m_Wait;
            if (w is WaitForFixedUpdate) return phase == 1 && s_FixedStep > co.m_YieldFixedStep;
            if (w is WaitForEndOfFrame) return phase == 2;
            if (phase != 0 || Time.s_FrameCount <= co.m_YieldFrame) return false;
            if (w is WaitForSeconds) return Time.s_Time >= co.m_WaitUntil - 1e-5;
            if (w is WaitForSecondsRealtime) return Time.s_Unscaled >= co.m_WaitUntil - 1e-5;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            return true;
        }

        static void Resume(int phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (Object.IsNull(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co, phase)) Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldStays, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)original).m_GameObject;
            if ((object)src == null)
            {
                Object copy = original.ShallowCopy();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, map, true);
            root.m_Name = src.m_Name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                    FillEmpty((Component)pair.Value);
                }
            }
            if (parent != null) root.m_Transform.SetParent(parent, worldStays);
            if (setPose) root.m_Transform.SetPositionAndRotation(pos, rot);
            root.m_ActiveSelf = src.m_ActiveSelf;
            Refresh(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, bool top)
        {
            GameObject go = new GameObject(src.m_Name, false, src.m_Transform is RectTransform);
            go.m_ActiveSelf = !top && src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            go.m_Transform.CopyLocal(src.m_Transform);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component nc = (Component)NewInstance(c.GetType());
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
                if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject cg = CopyTree(child.m_GameObject, map, false);
                cg.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cg.m_Transform);
            }
            return go;
        }

        static object NewInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static bool PlainSerializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false)
                && !(t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.")));
        }

        static bool SerializableType(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            Type e = t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null) : IsList(t) ? t.GetGenericArguments()[0] : null;
            if (e != null) return !e.IsArray && !IsList(e) && SerializableType(e);
            return PlainSerializable(t);
        }

        static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType);
        }

        // Unity copies serialized fields (public or [SerializeField]); engine stand-in types keep all their fields.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engine && !Serialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth, engine));
                }
            }
        }

        // Unity gives a made component's serialized array and List fields an empty array or list, never null.
        internal static void FillEmpty(Component c)
        {
            for (Type t = c.GetType(); !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized || !Serialized(f) || f.GetValue(c) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (IsList(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth, bool engine)
        {
            // A null value stays null, so a null [Serializable] class field is still null in the
            // clone, unlike Unity, which serializes such a field as a new default instance;
            // FillEmpty covers only arrays and lists.
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            object done;
            // Each copied array, list and plain serializable object is recorded in map, so two
            // fields sharing one instance share one copy in the clone; Unity's default
            // serialization, without SerializeReference, gives each field its own copy instead.
            if (map.TryGetValue(v, out done)) return done;
            if (v is Object) return v;
            Array a = v as Array;
            if (a != null)
            {
                if (a.Rank != 1) return a.Clone();
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth, engine), i);
                return na;
            }
            if (IsList(t))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth, engine));
                return nl;
            }
            if (depth < 8 && (PlainSerializable(t) || (engine && IsEngineType(t))))
            {
                object n = NewInstance(t);
                map[v] = n;
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
