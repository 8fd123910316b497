// Stand-in for the Unity engine (not the real one): objects, components, transforms and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks a private field that Instantiate copies, as Unity serializes it.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        public string name = string.Empty;
        [NonSerialized] internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone.Of(original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone.Of(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Instantiate((Object)original, position, rotation);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here any object marks its root as kept, so a child keeps its whole tree; Unity
            // applies DontDestroyOnLoad only to root objects and warns for a child.
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool keptOnLoad;
        [NonSerialized] internal int order;
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when a tag not defined in the project is
        /// set.
        /// </summary>
        public string tag = "Untagged";
        private bool active = true;
        [NonSerialized] private Transform trans;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.gameObject = this;
            components.Add(trans);
            Engine.Register(this);
        }

        public Transform transform => trans;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (!before && activeInHierarchy) Engine.Activated(this);
            else if (before && !activeInHierarchy) Engine.Deactivated(this);
        }

        internal void SetActiveSilently(bool value) => active = value;

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(trans is RectTransform)) ReplaceTransform(new RectTransform());
                return trans;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = trans;
            t.gameObject = this;
            t.CopyFrom(old);
            foreach (Transform child in old.children.ToList()) child.parentTransform = t;
            t.children.AddRange(old.children);
            old.children.Clear();
            if (old.parent != null)
            {
                int index = old.parent.children.IndexOf(old);
                old.parent.children[index] = t;
                t.parentTransform = old.parent;
            }
            components[components.IndexOf(old)] = t;
            trans = t;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => trans.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => trans.GetComponentsInChildren<T>(includeInactive);

        /// <summary>
        /// A tag that is not defined gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Engine.SceneObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string t) => owner.tag == t;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        /// <summary>
        /// Inactive objects are searched too; Unity's GetComponentInParent by default returns only
        /// components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class Transform : Component
    {
        private Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 scale = Vector3.one;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal void CopyFrom(Transform other)
        {
            localPos = other.localPos;
            localRot = other.localRot;
            scale = other.scale;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, lossy = lossyScale;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                scale = new Vector3(ps.x == 0 ? lossy.x : lossy.x / ps.x, ps.y == 0 ? lossy.y : lossy.y / ps.y, ps.z == 0 ? lossy.z : lossy.z / ps.z);
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) Engine.Activated(gameObject);
            else if (wasActive && !nowActive) Engine.Deactivated(gameObject);
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }

        // Unlike Unity, the single lookup also searches inactive children.
        public new T GetComponentInChildren<T>()
        {
            foreach (Transform t in SelfAndDescendants())
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 30);

        public Vector2 anchoredPosition
        {
            // Here anchoredPosition is just the local x and y; Unity measures it from the anchors,
            // so the two differ once the anchors leave the parent's pivot.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    /// <summary>Instantiate: copies a whole object tree, its references into the tree pointing into the copy.</summary>
    internal static class Clone
    {
        private static readonly Assembly engine = typeof(Object).Assembly;

        public static Object Of(Object original, Action<GameObject> place = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            place?.Invoke(copy);
            Engine.Cloned(copy);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag };
            go.SetActiveSilently(source.activeSelf);
            if (source.transform is RectTransform) go.ReplaceTransform(new RectTransform());
            go.transform.CopyFrom(source.transform);
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    bool ownEngineState = t.Assembly == engine;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    // Script fields of custom [Serializable] classes or structs, and lists or
                    // arrays of them, are skipped, so the copy keeps their initial values; Unity's
                    // Instantiate copies them.
                    if (!ownEngineState && (!serialized || !Serializable(f.FieldType))) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == engine);
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    IList made = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) made.Add(Map(item, map));
                    return made;
                default:
                    return value;
            }
        }
    }
}
