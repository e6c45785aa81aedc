// Engine stand-in (Unity is not rebuilt): objects, components and their hierarchy, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        /// <summary>Copies the whole hierarchy; references inside it point at the copies.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.Defer++;
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from)
                    Engine.CopyFields(from, pair.Value, map);
            Engine.Defer--;
            Engine.Refresh(copy);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (var c in source.components)
                map[c] = c is Transform ? copy.transform : copy.Attach(c.GetType());
            foreach (Transform child in source.transform)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>
        /// Only a GameObject is destroyed here, and passing a component does nothing. Unity's
        /// Destroy would remove that component from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.DestroyTree(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : (GameObject)target;
            go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, asset;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives a new GameObject a plain
            // Transform. As a result, the cast in Graphic.rectTransform succeeds on any object.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.Roots.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null ? !asset && !destroyed : transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (destroyed) throw new MissingReferenceException("The GameObject " + name + " has been destroyed but is still accessed.");
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.types)
                    if (GetComponent(t) == null) AddComponent(t);
            return Attach(type);
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Tree(this).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; Engine.Refresh(gameObject); } }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive object and logs an error, but this
        /// stub starts it whatever the object's state.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position, localScale = Vector3.one;
        public Transform root { get { return parent == null ? this : parent.root; } }
        public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }

        /// <summary>
        /// worldPositionStays is ignored, and position and localScale stay as stored either way.
        /// Unity keeps the world values when it is true and the local ones when it is false.
        /// </summary>
        public void SetParent(Transform value, bool worldPositionStays = true)
        {
            Detach();
            parent = value;
            if (value != null) value._children.Add(this);
            else Engine.Roots.Add(gameObject);
            Engine.Refresh(gameObject);
        }

        internal void Detach()
        {
            if (parent != null) parent._children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100), anchoredPosition, anchorMin, anchorMax;
        /// <summary>
        /// Built from sizeDelta alone and centred on the origin. Unity also uses the anchors, the
        /// parent's size and the pivot, so stretched anchors or an off-centre pivot give other
        /// values there.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public readonly RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType = RuntimeInitializeLoadType.AfterSceneLoad) { this.loadType = loadType; }
    }

    public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    public class SerializeField : Attribute { }
    public class CreateAssetMenuAttribute : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
