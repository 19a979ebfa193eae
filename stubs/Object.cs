// Stand-in for the Unity engine, not its code: the object model that src/ calls (objects, components,
// transforms, Instantiate, Destroy), written from those callers. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive => !destroyed;
        internal Object Clone() => (Object)MemberwiseClone();

        // A destroyed object equals null and is false, as in the engine.
        public static implicit operator bool(Object o) => o is not null && o.Alive;
        public static bool operator ==(Object a, Object b) => a is null || b is null ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Copies the whole object with its children; references inside the original point at the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = (original as GameObject ?? (original as Component).gameObject).Copy(map);
            foreach (var o in map.Values)
            {
                for (var type = o.GetType(); type != null; type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(o);
                        if (value is Object r && map.TryGetValue(r, out var mapped)) field.SetValue(o, mapped);
                        else if (value is Object[] array)
                        {
                            array = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                                if (array[i] is not null && map.TryGetValue(array[i], out mapped)) array[i] = mapped;
                            field.SetValue(o, array);
                        }
                    }
                (o as Component)?.Copied(map);
            }
            copy.transform._parent = null;
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal int id;
        internal bool live, isPrefab, kept;
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                if (value) Engine.Wake(this);
                else Engine.Sleep(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())).ToList();

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)Clone();
            map[this] = copy;
            copy.components = components.ConvertAll(c => (Component)(map[c] = c.Clone()));
            Engine.Add(copy);
            foreach (var child in transform.children) child.gameObject.Copy(map);
            return copy;
        }
    }

    public class Component : Object
    {
        GameObject owner;
        // As in the engine, the object of a destroyed component can't be reached.
        public GameObject gameObject
        {
            get => owner.destroyed ? throw new InvalidOperationException(GetType().Name + " has been destroyed") : owner;
            internal set => owner = value;
        }
        public Transform transform => gameObject.transform;

        internal override bool Alive => !owner.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        // Called on a fresh copy made by Instantiate, to give it its own copies of shared parts.
        internal virtual void Copied(Dictionary<Object, Object> map) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledSent;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(new Coroutine { owner = this, routine = routine });
        public void StopCoroutine(Coroutine routine) => routine.done = true;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => _parent;
        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        internal override void Copied(Dictionary<Object, Object> map) => children = children.ConvertAll(c => (Transform)map[c]);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
