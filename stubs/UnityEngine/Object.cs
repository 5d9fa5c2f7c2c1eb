// Stand-in for Unity's engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), with a registry of live objects, destroy, clone and the message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        // Live objects in creation order.
        internal static readonly SortedDictionary<int, Object> live = new SortedDictionary<int, Object>();

        private readonly int id;
        private string objName = "";
        internal bool destroyed;
        internal bool keepOnLoad;

        public Object() { id = ++nextId; live[id] = this; }

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;

        // A destroyed object equals null, as in Unity; otherwise references are compared.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if ((object)a == null || (object)b == null) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => (other == null || other is Object) && this == (other as Object);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void DontDestroyOnLoad(Object target) { if (target != null) target.keepOnLoad = true; }

        /// <summary>
        /// Destruction takes effect at once here, so the object already equals null on the next
        /// line; Unity defers Destroy to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform) Console.Error.WriteLine("[Error  : Unity] Destroying the transform component is not permitted: " + obj.name);
            else if (obj is Component c) c.DestroyComponent();
            else obj.MarkDestroyed();
        }

        internal virtual void MarkDestroyed() { destroyed = true; live.Remove(id); }

        // Destroys every live object (used by Engine.Reset).
        internal static void DestroyAll()
        {
            foreach (Object o in new List<Object>(live.Values))
                if (o is GameObject g && g.transform.parent == null) Destroy(g);
            foreach (Object o in new List<Object>(live.Values)) o.MarkDestroyed();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Object o in live.Values)
            {
                if (!(o is T t)) continue;
                if (o is GameObject g && !g.activeInHierarchy) continue;
                if (o is Component c && !c.gameObject.activeInHierarchy) continue;
                found.Add(t);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, true, position, rotation);
        }

        // Copies the whole GameObject hierarchy of original (a GameObject or a component of one)
        // and returns the matching copy.
        private static T Clone<T>(T original, Transform parent, bool placeInWorld, Vector3 pos, Quaternion rot) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects and components can be cloned in this stub, and any other Object
            // throws NotSupportedException; Unity's Instantiate also clones other Objects such as
            // materials and meshes.
            if (src == null) throw new NotSupportedException("Instantiate only clones GameObjects and components here: " + original.GetType().Name);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            // Fields are copied once every object of the new hierarchy exists, so references
            // inside it can be pointed at the copies.
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, c.GetType(), map);
            Transform t = copy.transform;
            if (placeInWorld) { t.localPosition = pos; t.localRotation = rot; }
            else t.SetParent(parent, false);
            copy.selfActive = src.selfActive;
            if (copy.activeInHierarchy) copy.RunPendingAwakes();
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.selfActive = false;
            go.keepOnLoad = false;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                map[c] = go.AttachComponent(c.GetType(), false);
            }
            for (int i = 0; i < src.transform.childCount; i++)
            {
                GameObject child = src.transform.GetChild(i).gameObject;
                GameObject cc = CopyTree(child, map);
                cc.transform.SetParent(go.transform, false);
                cc.selfActive = child.selfActive;
            }
            return go;
        }

        private static bool IsEngineState(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour);

        /// <summary>
        /// Every instance field is copied, private and non-serialized ones too, walking base types
        /// up to the engine classes; Unity's Instantiate copies only serialized fields, meaning
        /// public ones or those marked SerializeField.
        /// </summary>
        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && !IsEngineState(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // Engine objects of the copied hierarchy map to their copies, others are kept; lists,
        // arrays and [Serializable] plain classes of the game are copied deeply.
        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (!t.IsValueType && map.TryGetValue(v, out object done)) return done;
            if (t.IsArray)
            {
                var a = (Array)v;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)v;
                var nl = (IList)Activator.CreateInstance(t, l.Count);
                map[v] = nl;
                foreach (object e in l) nl.Add(CopyValue(e, map));
                return nl;
            }
            // Other reference types, dictionaries among them, come back as the same object shared
            // with the original; Unity's serializer does not copy dictionaries at all.
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return v;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = copy;
            CopyFields(v, copy, t, map);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            components.Add(transform);
            transform.go = this;
        }
        public GameObject() : this("New Game Object") { }

        public Transform transform { get; }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (activeInHierarchy) RunPendingAwakes();
        }

        // Awake for every behaviour of this active hierarchy not yet woken.
        internal void RunPendingAwakes()
        {
            // On activation this sends only Awake, once per behaviour; Unity also sends OnEnable
            // to each enabled behaviour every time it becomes active.
            if (destroyed || !activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) { mb.awoken = true; Engine.Send(mb, "Awake"); }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.RunPendingAwakes();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => AttachComponent(componentType, true);

        internal Component AttachComponent(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (wake && c is MonoBehaviour mb && activeInHierarchy) { mb.awoken = true; Engine.Send(mb, "Awake"); }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) if (c is T t) found.Add(t);
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            for (int i = components.Count - 1; i >= 1; i--) components[i].DestroyComponent();
            transform.SetParent(null, true);
            transform.MarkDestroyed();
            MarkDestroyed();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        internal void DestroyComponent()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb && mb.awoken) Engine.Send(mb, "OnDestroy");
            go.components.Remove(this);
            MarkDestroyed();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag: setting it sends neither OnEnable nor OnDisable, which Unity sends when a
        /// behaviour on an active object is enabled or disabled.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }
}
