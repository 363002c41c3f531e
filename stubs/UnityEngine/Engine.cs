// Stand-in for the Unity engine: the host side (frame loop, messages, coroutines, scenes, scene references, pointer events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<int> SceneBuilder;
        public static Action<string> LogSink = Console.WriteLine;
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string StreamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static int ActiveSceneIndex { get; private set; } = -1;
        public static bool QuitRequested { get; private set; }
        public static IEnumerable<GameObject> Objects => live.Where(g => !g.destroyed).ToArray();
        public static int PendingRequests => System.Threading.Volatile.Read(ref pending);

        internal static int pending;
        internal static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Component> built = new List<Component>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int? nextScene;

        // ---- frame loop ----
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (var b in Running()) if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
            // Each of these messages goes out once per step, in this order, so FixedUpdate comes
            // after Update and runs exactly once per step. Unity instead calls FixedUpdate on its
            // own fixed timestep, zero or more times per frame, before Update.
            foreach (var m in new[] { "Update", "FixedUpdate", "OnGUI" })
                foreach (var b in Running()) if (b.started && Runs(b)) Send(b, m);
            foreach (var c in routines.ToArray()) if (!c.done && Due(c)) Advance(c);
            routines.RemoveAll(c => c.done);
            Flush();
            Input.EndFrame();
            if (nextScene is int n) LoadScene(n);
        }

        static List<MonoBehaviour> Running() =>
            live.Where(g => g.activeInHierarchy && !g.dying).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
        static bool Runs(MonoBehaviour b) => !b.destroyed && !b.dying && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.dying;

        // Calls a message (public or private, no arguments) if the component has it; an IEnumerator result runs as a coroutine.
        internal static void Send(Component c, string message)
        {
            var m = Method(c.GetType(), message);
            if (m == null) return;
            try
            {
                if (m.Invoke(c, null) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
        }

        static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var found)) return found;
            for (var k = t; k != null && found == null && k != typeof(MonoBehaviour); k = k.BaseType)
                found = k.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(t, name)] = found;
        }

        /// <summary>
        /// Only the exception's type, message and first stack line are logged, as an error, unlike
        /// Unity, which logs an uncaught exception with its full stack trace.
        /// </summary>
        internal static void LogException(Exception e) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + (e.StackTrace ?? "").Split('\n')[0].Trim());

        // ---- objects ----
        internal static void Register(GameObject g) => live.Add(g);

        internal static Component Add(GameObject g, Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type.IsInstanceOfType(g.transform)) return g.transform;
                var old = g.transform;
                var rt = new RectTransform { gameObject = g, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
                rt.SetParent(old.parent, false);
                foreach (var k in old.kids.ToArray()) k.SetParent(rt, false);
                old.SetParent(null, false);
                g.comps[g.comps.IndexOf(old)] = g.transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = g;
            g.comps.Add(c);
            if (building) built.Add(c);
            else if (c is MonoBehaviour b && g.activeInHierarchy) Wake(b);
            return c;
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.dying && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (building || was == g.activeInHierarchy) return;
            foreach (var o in g.Tree().ToList())
                foreach (var b in o.comps.OfType<MonoBehaviour>().ToList())
                {
                    if (!was) { if (o.activeInHierarchy) Wake(b); }
                    else if (SelfActiveUpTo(o, g)) { if (b.awoken && b.enabled) Send(b, "OnDisable"); StopCoroutines(c => c.owner == b); }
                }
        }

        static bool SelfActiveUpTo(GameObject o, GameObject top) => o == top || (o.self && SelfActiveUpTo(o.transform.parent.gameObject, top));

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !(b is MonoBehaviour m) || !m.awoken || !b.gameObject.activeInHierarchy) return;
            Send(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Keep(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.gameObject;
            if (g == null) return;
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            g.keep = true;
        }

        static bool Kept(GameObject g) => g.keep || (g.transform.parent != null && Kept(g.transform.parent.gameObject));

        internal static Object FindLive(Type type, bool includeInactive) =>
            live.Where(g => !g.dying && !g.destroyed && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.comps).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.dying);

        // Destroy happens at the end of the frame; until then the object gets no messages.
        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            o.dying = true;
            if (o is GameObject g) foreach (var k in g.Tree()) k.dying = true;
            doomed.Add(o);
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                g.dying = true;
                foreach (var k in g.transform.kids.ToArray()) DestroyNow(k.gameObject);
                foreach (var c in g.comps.ToArray()) DestroyNow(c);
                g.transform.SetParent(null, false);
                live.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.awoken && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    if (b.awoken) Send(b, "OnDestroy");
                    StopCoroutines(r => r.owner == b);
                }
                if (!(c is Transform) || c.gameObject.destroyed || c.gameObject.dying) c.gameObject.comps.Remove(c);
                else return;
            }
            o.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy || owner.dying || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, wait = routine };
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in routines) if (which(c)) c.done = true;
        }

        static bool Due(Coroutine c)
        {
            if (c.frame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds w: return Time.time >= c.until;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        // Runs the coroutine to its next yield.
        static void Advance(Coroutine c)
        {
            var e = c.root;
            bool more;
            try { more = e.MoveNext(); }
            catch (Exception ex) { LogException(ex); more = false; }
            if (!more) { c.done = true; return; }
            c.wait = e.Current;
            c.frame = Time.frameCount;
            if (e.Current is WaitForSeconds w) c.until = Time.time + w.seconds;
            if (e.Current is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
        }

        // ---- scenes ----
        internal static void RequestScene(int index) => nextScene = index;

        public static void LoadScene(int index)
        {
            nextScene = null;
            Flush();
            foreach (var g in live.ToArray()) if (!g.destroyed && g.transform.parent == null && !Kept(g)) DestroyNow(g);
            ActiveSceneIndex = index;
            built.Clear();
            building = true;
            try
            {
                SceneBuilder?.Invoke(index);
                for (int i = 0; i < built.Count; i++) Fill(built[i]);
            }
            finally { building = false; }
            foreach (var b in built.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && !b.destroyed && !b.dying && b.gameObject.activeInHierarchy) Wake(b);
            built.Clear();
            Flush();
        }

        // Scene references: null public fields of Unity object types get the scene's instance or an object of their own.
        static void Fill(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var t = f.FieldType;
                var v = f.GetValue(c);
                // Unlike Unity, where an unassigned reference field stays null and throws on use,
                // a null field here is filled unless its type is abstract. A MonoBehaviour field
                // takes a behaviour the scene already holds, or a new one.
                if (typeof(Object).IsAssignableFrom(t)) { if (v == null) f.SetValue(c, Make(t, f.Name)); }
                else if (t == typeof(AnimationCurve)) { if (v == null) f.SetValue(c, new AnimationCurve()); }
                else if (v is IList list && (t.IsArray || t.IsGenericType))
                {
                    var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    if (!typeof(Object).IsAssignableFrom(et)) continue;
                    for (int i = 0; i < list.Count; i++) if (list[i] == null) list[i] = Make(et, f.Name + i);
                }
            }
        }

        static Object Make(Type t, string name)
        {
            if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Object).Assembly)
                return FindLive(t, true) ?? Create(t, t.Name);
            if (t == typeof(GameObject)) return new GameObject(name);
            if (t.IsAbstract) return null;
            if (typeof(Component).IsAssignableFrom(t)) return Create(t, name);
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        // A new object with the component; a Button or InputField also gets an Image and a child "Text" with a Text, as in Unity.
        public static T Create<T>(string name) where T : Component => (T)Create(typeof(T), name);
        public static Component Create(Type type, string name)
        {
            var g = new GameObject(name);
            var c = g.AddComponent(type);
            if (c is Selectable s)
            {
                s.targetGraphic = g.AddComponent<Image>();
                var t = new GameObject("Text");
                t.transform.SetParent(g.transform, false);
                var text = t.AddComponent<Text>();
                if (c is InputField field) field.textComponent = text;
            }
            return c;
        }

        // ---- host ----
        public static void Quit()
        {
            foreach (var b in live.ToArray().SelectMany(g => g.comps.OfType<MonoBehaviour>().ToArray())) Send(b, "OnApplicationQuit");
            QuitRequested = true;
        }

        public static void PressKey(KeyCode key) => Input.Press(key);
        public static void ReleaseKey(KeyCode key) => Input.Release(key);

        public static void Reset()
        {
            foreach (var g in live.ToArray()) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            live.Clear(); built.Clear(); doomed.Clear(); routines.Clear();
            PlayerPrefs.prefs.Clear();
            Input.Clear();
            Time.time = Time.deltaTime = 0; Time.frameCount = 0;
            nextScene = null; building = false; QuitRequested = false; ActiveSceneIndex = -1;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            EventSystem.current = null;
        }

        // ---- pointer events ----
        public static void Click(GameObject go, PointerEventData.InputButton button)
        {
            PointerDown(go, button);
            PointerUp(go, button);
            Pointer(go, button, ExecuteEvents.pointerClickHandler);
        }
        public static void PointerDown(GameObject go, PointerEventData.InputButton button) => Pointer(go, button, ExecuteEvents.pointerDownHandler);
        public static void PointerUp(GameObject go, PointerEventData.InputButton button) => Pointer(go, button, ExecuteEvents.pointerUpHandler);
        /// <summary>
        /// OnMouseEnter and OnMouseExit reach every enabled behaviour on the object with no
        /// collider or raycast, unlike Unity, which sends them only to objects with a Collider
        /// under the pointer.
        /// </summary>
        public static void Hover(GameObject go) { Pointer(go, 0, ExecuteEvents.pointerEnterHandler); Mouse(go, "OnMouseEnter"); }
        public static void Leave(GameObject go) { Pointer(go, 0, ExecuteEvents.pointerExitHandler); Mouse(go, "OnMouseExit"); }

        static void Pointer<T>(GameObject go, PointerEventData.InputButton button, ExecuteEvents.EventFunction<T> f) where T : IEventSystemHandler
        {
            if (go != null && go.activeInHierarchy) ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current) { button = button }, f);
        }

        static void Mouse(GameObject go, string message)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var b in go.comps.OfType<MonoBehaviour>().ToArray()) if (b.enabled && !b.dying) Send(b, message);
        }
    }
}
