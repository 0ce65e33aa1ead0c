// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour): plain, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }
        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of whatever object is passed, where Unity warns and keeps nothing for
            // a GameObject that is not a root.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.Live().ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, asset, awoken;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.buildingAsset;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            if (!asset) { Engine.roots.Add(this); Engine.Created(this); }
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !asset) Engine.ActiveChanged(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            if (!asset && awoken && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }
        /// <summary>
        /// Searches inactive children too, unlike Unity, whose default overload returns only
        /// components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            var t = GetComponent<T>();
            if (t != null) return t;
            foreach (var child in transform.children)
            {
                var r = child.gameObject.GetComponentInChildren<T>();
                if (r != null) return r;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that matches no active object gives null here, even one never defined, unlike
            // Unity, which throws for an undefined tag.
            return Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal void Attach(GameObject go) { gameObject = go; name = go.name; }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject.awoken && gameObject.activeInHierarchy)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal object waitingOn;
        internal float waitLeft;
        internal bool done;
        internal int frame;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awake;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public void StopCoroutine(Coroutine routine) { routine.done = true; Engine.coroutines.Remove(routine); }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, left = time });
        }
        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(p => p.owner == (object)this && p.method == methodName);
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position is the parents' positions plus the local offset, ignoring parent
            // rotation and scale, which Unity applies; rotation is likewise never combined with
            // the parent's.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Transform parent
        {
            get { return _parent; }
            set
            {
                var world = position;
                _parent?.children.Remove(this);
                if (_parent == null) Engine.roots.Remove(gameObject);
                _parent = value;
                if (value != null) value.children.Add(this);
                else if (!gameObject.asset) Engine.roots.Add(gameObject);
                position = world;
            }
        }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Adds straight to localPosition, unlike Unity, whose default moves in the object's own
        /// rotated space and in world units.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition += translation; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
