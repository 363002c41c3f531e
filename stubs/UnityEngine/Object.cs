// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, dying;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        // Unity's overloaded equality: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.Keep(target);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.FindLive(type, false);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, keep;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            Engine.Register(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            Engine.ActiveChanged(this, was);
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
        // This object and its children, depth first.
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.kids.ToArray().SelectMany(k => k.gameObject.Tree()));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.Add(this, type);

        /// <summary>
        /// An unknown tag simply matches nothing and gives an empty array here, whereas Unity
        /// throws a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.live.Where(g => g.tag == tag && g.activeInHierarchy && !g.dying).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => on && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.owner == this && c.root == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        Transform par;
        internal readonly List<Transform> kids = new List<Transform>();

        public Transform parent { get => par; set => SetParent(value, true); }
        /// <summary>
        /// With worldPositionStays only position and rotation are kept; localScale is left
        /// unchanged, whereas Unity also adjusts the local scale to keep the world scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }
        /// <summary>
        /// Without a parent this does nothing, whereas Unity also moves a root object to the end of
        /// the scene's root order.
        /// </summary>
        public void SetAsLastSibling() { if (par != null) { par.kids.Remove(this); par.kids.Add(this); } }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => par == null ? lp : par.TransformPoint(lp);
            set => lp = par == null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>
        /// Only this transform's own local scale is applied to the point, not the scales of its
        /// parents, so a child under a parent scaled by 2 maps (1, 0, 0) half as far as Unity
        /// would.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(ls, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(ls.x == 0 ? 0 : v.x / ls.x, ls.y == 0 ? 0 : v.y / ls.y, ls.z == 0 ? 0 : v.z / ls.z);
        }
        public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform { }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool finished;
        public bool isDone => finished;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
