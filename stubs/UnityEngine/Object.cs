// Stand-in for the Unity engine's object model (not rebuilt): a plain GameObject/Component/Transform
// hierarchy, enough for the client's code to run. No physics, rendering or scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private bool m_destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var component = original as Component;
            var source = component != null ? component.gameObject : original as GameObject;
            var clone = source.Clone(null);
            if (component == null)
                return clone as T;
            return (T)(Object)clone.m_components[source.m_components.IndexOf(component)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Instantiate(original);
            var transform = clone is Component ? ((Component)(Object)clone).transform : ((GameObject)(Object)clone).transform;
            transform.position = position;
            transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Destruction takes effect at once here. Unity delays it until after the current Update
        /// loop, and only DestroyImmediate acts at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed)
                return;
            obj.m_destroyed = true;
            var go = obj as GameObject;
            if (go != null)
            {
                go.transform.parent = null;
                for (int i = go.transform.childCount - 1; i >= 0; --i)
                    Destroy(go.transform.GetChild(i).gameObject);
                foreach (var component in go.m_components.Skip(1).ToArray())
                    Destroy(component);
            }
            var comp = obj as Component;
            if (comp != null)
                comp.gameObject.m_components.Remove(comp);
        }

        public static void Destroy(Object obj, float t)
        {
            Time.Schedule(t, () => Destroy(obj));
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        internal Object CloneMembers()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        private bool m_activeSelf = true;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool isStatic { get; set; }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only records the flag. Unity also calls OnEnable or OnDisable on the object's
            // scripts, which never happens here.
            m_activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The component is built with new and gets no Awake call. Unity creates components
            // itself and runs Awake on a MonoBehaviour as it is added.
            var component = new T();
            component.m_gameObject = this;
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Includes components on inactive children. Unity's call without arguments skips inactive
        /// GameObjects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>(GetComponents<T>());
            for (int i = 0; i < transform.childCount; ++i)
                result.AddRange(transform.GetChild(i).gameObject.GetComponentsInChildren<T>());
            return result.ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(parent == null ? name + "(Clone)" : name);
            clone.m_activeSelf = m_activeSelf;
            clone.isStatic = isStatic;
            clone.transform.CopyFrom(transform);
            clone.transform.parent = parent;
            foreach (var component in m_components.Skip(1))
            {
                var copy = (Component)component.CloneMembers();
                copy.m_gameObject = clone;
                clone.m_components.Add(copy);
            }
            for (int i = 0; i < transform.childCount; ++i)
                transform.GetChild(i).gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the named method once Time.time has moved on by the delay.</summary>
        public void Invoke(string methodName, float time)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Time.Schedule(time, () =>
            {
                if (this)
                    method.Invoke(this, null);
            });
        }
    }

    public class Transform : Component
    {
        private Transform m_parent;
        private readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, ignoring the parent's
            // rotation and scale, which Unity applies.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Quaternion rotation
        {
            // Returns the local rotation unchanged. Unity combines it with the rotations of all
            // the parents.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                var world = position;
                if (m_parent != null)
                    m_parent.m_children.Remove(this);
                m_parent = value;
                if (m_parent != null)
                    m_parent.m_children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }
    }
}
