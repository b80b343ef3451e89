// Stand-in for the Unity engine's player loop: lifecycle messages found by name, Invoke, coroutines,
// cloning, deferred Destroy, trigger overlaps of BoxColliders, the pointer and scene loading.
// The host (the example, or a test) drives it with LoadScene and Frame/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static int building;
        internal static string pendingScene;

        /// <summary>Scene builders registered by the host, by scene name: they make what the scene file holds.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static GameObject Pressed { get; private set; }
        public static GameObject PointerOverUI { get; private set; }

        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name) { asset = true };
            return go;
        }

        internal static GameObject RootOf(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            return go.transform.root.gameObject;
        }

        public static IEnumerable<GameObject> All => objects.Where(o => !o.destroyed && !o.IsAsset).ToList();
        public static IEnumerable<GameObject> Live => objects.Where(o => !o.destroyed && o.activeInHierarchy && !o.IsAsset).ToList();

        // ---- messages ----
        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) break;
            }
            return methods[(type, name)] = m;
        }

        public static object Send(Component target, string name, params object[] args)
        {
            if (!(target is MonoBehaviour) || target.destroyed) return null;
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        static void SendAll(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToArray()) Send(c, name, args);
        }

        // ---- lifecycle ----
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go.IsAsset) return;
            foreach (Component c in go.GetComponentsInChildren<Component>(true))
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                bool active = b.gameObject.activeInHierarchy;
                if (active && !b.awoken && b is MonoBehaviour) { b.awoken = true; Send(b, "Awake"); }
                bool live = active && b.enabled && !b.destroyed;
                if (live == b.live) continue;
                b.live = live;
                if (!active) coroutines.RemoveAll(x => x.owner == b);
                Send(b, live ? "OnEnable" : "OnDisable");
            }
        }

        static List<MonoBehaviour> LiveBehaviours() =>
            Live.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.live && !b.destroyed).ToList();

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = LiveBehaviours().Where(b => !b.started).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.started || !b.live) continue;
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.waiting = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); break; }
                if (!moved) { c.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (cur is WaitForSeconds w) w.until = Time.time + w.seconds;
                c.waiting = cur;
                return;
            }
            c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waiting)
            {
                case WaitForSeconds w: return Time.time + 1e-4f >= w.until;
                case WWW www: www.Wait(); return true;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        // ---- cloning ----
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            building--;
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf_ = src.activeSelf_ };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>
        /// Unity's Instantiate copies only serialized fields. Here every non-readonly instance
        /// field declared below MonoBehaviour is copied, private unserialized ones included.
        /// References into the copied tree, inside arrays and inside events, are remapped to the
        /// copies.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Events.UnityEventBase ev) v = ev.CloneWith(x => x != null && map.TryGetValue(x, out var m) ? m : x);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var arr = (Array)a.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) is Object e && map.TryGetValue(e, out var m)) arr.SetValue(m, i);
                        v = arr;
                    }
                    f.SetValue(to, v);
                }
            }
        }

        /// <summary>As the serializer does, a serialized string or array field starts empty, not null.</summary>
        internal static void InitSerialized(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }

        // ---- destroying ----
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.live) { b.live = false; Send(b, "OnDisable"); }
                Send(c, "OnDestroy");
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
                coroutines.RemoveAll(x => x.owner == c);
                invokes.RemoveAll(x => x.target == c);
            }
            else o.destroyed = true;
        }

        // ---- physics: trigger messages for overlapping BoxColliders ----
        static Bounds WorldBox(BoxCollider c)
        {
            Transform t = c.transform;
            Vector3 s = t.lossyScale;
            Vector3 size = Vector3.Scale(c.size, s);
            return new Bounds(t.TransformPoint(c.center), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        /// <summary>
        /// Unity sends trigger messages only when one collider is a trigger and a Rigidbody is
        /// involved, and it runs them at a fixed physics step. Here they run once per frame, and
        /// every pair of enabled BoxColliders whose world boxes overlap gets them, unless one
        /// object is an ancestor of the other.
        /// </summary>
        static void Physics()
        {
            var colliders = Live.SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (Related(a.transform, b.transform) || !WorldBox(a).Intersects(WorldBox(b))) continue;
                    now.Add((a, b));
                    string msg = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    SendAll(a.gameObject, msg, b);
                    SendAll(b.gameObject, msg, a);
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && !a.destroyed && !b.destroyed)
                {
                    SendAll(a.gameObject, "OnTriggerExit", b);
                    SendAll(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }

        // ---- pointer ----
        public static Vector3 ScreenPoint(Vector3 world) => Camera.main != null ? Camera.main.WorldToScreenPoint(world) : world;

        /// <summary>The pointer goes down on an object: mouse messages to a world object, pointer-down to a UI one.</summary>
        public static void Press(GameObject go)
        {
            Pressed = go;
            Input.SetPointer(ScreenPoint(go.transform.position), 1);
            SendAll(go, "OnMouseEnter");
            SendAll(go, "OnMouseDown");
            foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(EventSystem.current));
        }

        public static void MovePointer(Vector3 screen) => Input.SetPointer(screen, Input.touchCount);

        /// <summary>The pointer moves over a UI object (or off all of them, with null).</summary>
        public static void SetPointerOverUI(GameObject ui)
        {
            if (PointerOverUI == ui) return;
            if (PointerOverUI != null)
                foreach (IPointerExitHandler h in PointerOverUI.GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData(EventSystem.current));
            PointerOverUI = ui;
            if (ui != null)
                foreach (IPointerEnterHandler h in ui.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData(EventSystem.current));
        }

        public static void Release()
        {
            GameObject go = Pressed;
            Pressed = null;
            if (go == null) return;
            foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(EventSystem.current));
            SendAll(go, "OnMouseUp");
            SendAll(go, "OnMouseExit");
            Input.SetPointer(Input.mousePosition, 0);
            SetPointerOverUI(null);
        }

        // ---- scenes ----
        public static void LoadScene(string name)
        {
            if (!Scenes.ContainsKey(name)) throw new ArgumentException("No scene named " + name);
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            touching.Clear();
            Pressed = null;
            PointerOverUI = null;
            pendingScene = null;
            SceneManagement.SceneManager.active = name;
            building++;
            try { Scenes[name](); }
            finally { building--; }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Refresh(go);
        }

        // ---- the frame ----
        public static void Frame(float deltaTime = 1f / 30)
        {
            // Time advances by the given step rather than by wall-clock time as in Unity, so a run
            // of frames always covers the same game time.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            RunStarts();
            Physics();
            if (Pressed != null && !Pressed.destroyed) SendAll(Pressed, "OnMouseDrag");
            foreach (MonoBehaviour b in LiveBehaviours()) if (b.started && b.live) Send(b, "Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(due);
                Send(due.target, due.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed) { coroutines.Remove(c); continue; }
                if (!Ready(c)) continue;
                Step(c);
                if (c.done) coroutines.Remove(c);
            }
            foreach (MonoBehaviour b in LiveBehaviours()) if (b.started && b.live) Send(b, "LateUpdate");
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>Runs frames at a fixed step for the given number of seconds.</summary>
        public static void Run(float seconds, float step = 1f / 30)
        {
            for (float t = 0; t < seconds - 1e-4f; t += step) Frame(step);
        }
    }
}
