// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): Unity is not on these machines, so this holds the members that the game's
// scripts and the host call, with the behaviour the scripts rely on. The player loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored in this stub, while Unity applies it to the copy.
            return (T)Engine.Clone(original, position);
        }

        // The components of active objects, in the order their objects were made.
        static IEnumerable<Component> ActiveComponents()
        {
            foreach (var go in Engine.Objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (var c in go.components)
                    {
                        yield return c;
                    }
                }
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var c in ActiveComponents())
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var c in ActiveComponents())
            {
                if (c is T)
                {
                    found.Add((T)(Object)c);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>
        /// The tag is a plain field here, so any string is accepted, unlike Unity, which throws for
        /// a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Engine.Attach(this, component);
            if (activeInHierarchy && component is MonoBehaviour)
            {
                Engine.Enable((MonoBehaviour)(Component)component, true);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Names are matched whole in this stub, while Unity treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.Objects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (var go in Engine.Objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public sealed class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledInHierarchy;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, time, repeatRate);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
            return new Coroutine();
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain value that ignores the parent, so a child does not move with its
        /// parent as in Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
        }

        public void SetParent(Transform parent)
        {
            if (_parent != null)
            {
                _parent.children.Remove(this);
            }
            _parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        /// <summary>
        /// relativeTo is ignored here, unlike Unity, where Space.Self rotates about the object's
        /// local axes.
        /// </summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            eulerAngles = eulerAngles + axis * angle;
        }

        /// <summary>
        /// The offset is added in world space, while Unity's one-argument Translate moves relative
        /// to the object's own rotation.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }
}
