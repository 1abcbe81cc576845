// Stand-in for the Unity engine (3.x API): its object model. Objects, game objects, components and
// transforms, with Unity 3's per-object `active`. Only what src/ calls and the host needs; Engine.cs
// runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed, dying;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) { return o != null; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float t = 0)
        {
            if (!obj) return;
            GameObject g = obj as GameObject;
            // Every object under a destroyed game object is flagged dying at once, and Find skips
            // dying objects. So even with a delay t, the object drops out of Find straight away.
            // In Unity it stays findable until it is actually destroyed, at the end of the frame
            // or when the delay runs out.
            foreach (Object o in g != null ? g.Hierarchy().ToArray() : new[] { obj }) o.dying = true;
            Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Only a GameObject can be cloned here, and a component fails the cast with
        /// InvalidCastException. Unity's Instantiate also accepts a component and copies it
        /// together with its game object.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone((GameObject)original, go =>
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            });
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal bool activeSelf = true, prefab;
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool active
        {
            get { return activeSelf; }
            set
            {
                if (activeSelf == value) return;
                activeSelf = value;
                if (!value) Engine.routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, this));
                RefreshComponents();
            }
        }

        internal void RefreshComponents()
        {
            foreach (Component c in components.ToArray()) Engine.Refresh(c);
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        public bool CompareTag(string t) { return tag == t; }

        /// <summary>The first active object in the scene of that name.</summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name && !g.dying); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return Hierarchy().Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray(); }
        internal IEnumerable<GameObject> Hierarchy()
        {
            return new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Hierarchy()));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            // Like Unity's serializer, public lists and arrays left null start empty.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) == null && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
            }
            components.Add(c);
            Engine.Refresh(c);
            return c;
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray()) received |= Engine.Send(c, methodName, value);
            // A missing receiver is reported here with Debug.LogWarning, while Unity reports it as
            // an error.
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, live, started;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }
        public Animation animation { get { return gameObject.animation; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        public bool enabled
        {
            get { return enabledSelf; }
            set { enabledSelf = value; Engine.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine that another
        /// coroutine can yield on.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this)); }
    }

    public class Transform : Component
    {
        Transform parentSelf;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get { return parentSelf; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
                localScale = Vector3.Divide(s, ParentScale);
            }
        }

        internal void SetParent(Transform value)
        {
            if (!ReferenceEquals(parentSelf, null)) parentSelf.children.Remove(this);
            parentSelf = value;
            if (!ReferenceEquals(value, null)) value.children.Add(this);
        }

        Vector3 ParentScale { get { return ReferenceEquals(parentSelf, null) ? Vector3.one : parentSelf.lossyScale; } }
        internal Vector3 lossyScale { get { return Vector3.Scale(ParentScale, localScale); } }

        public Vector3 position
        {
            get { return ReferenceEquals(parentSelf, null) ? localPosition : parentSelf.position + parentSelf.rotation * Vector3.Scale(ParentScale, localPosition); }
            set { localPosition = ReferenceEquals(parentSelf, null) ? value : Vector3.Divide(Quaternion.Inverse(parentSelf.rotation) * (value - parentSelf.position), ParentScale); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentSelf, null) ? localRotation : parentSelf.rotation * localRotation; }
            set { localRotation = ReferenceEquals(parentSelf, null) ? value : Quaternion.Inverse(parentSelf.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
