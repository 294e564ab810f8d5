// Stand-in for Unity's engine API, written for this project (not Unity's code): GameObject, a named node of the
// scene hierarchy that holds components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // False for assets (Resources.Load results and their children): they get no messages and are not found.
        internal bool m_InScene;
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// A new, empty scene root.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool inScene)
        {
            m_Name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            m_InScene = inScene;
            if (inScene)
            {
                SceneRunner.s_Roots.Add(this);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && ((object)m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        // In the scene, not destroyed and active with all its parents: its components can get messages.
        internal bool IsAlive
        {
            get { return !m_Destroyed && m_InScene && activeInHierarchy; }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        /// <summary>
        /// Activates or deactivates the object. Components that come alive get Awake (once) and OnEnable; those that
        /// go get OnDisable and lose their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool wasAlive = IsAlive;
            m_ActiveSelf = value;
            SceneRunner.AliveChanged(this, wasAlive);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type type)
        {
            return m_Components.FindAll(type.IsInstanceOfType).ToArray();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c);
        }

        /// <summary>
        /// The first component of type T on this object or its children, depth first, on active objects only.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return (T)FindInChildren(this, typeof(T));
        }

        static Component FindInChildren(GameObject go, Type type)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            Component found = go.GetComponent(type);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if ((object)found != null)
                {
                    break;
                }
                found = FindInChildren(child.gameObject, type);
            }
            return found;
        }

        /// <summary>
        /// All components of type T on this object and its children, depth first, on active objects only.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found) where T : Component
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectInChildren(child.gameObject, includeInactive, found);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a new component; on a live object it gets Awake and OnEnable at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
            {
                throw new ArgumentException("AddComponent: " + componentType + " is not a component that can be added");
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (IsAlive)
            {
                SceneRunner.WakeUp(c);
            }
            return c;
        }

        /// <summary>
        /// The active scene object of that name: the newest root is searched first and, under an object, the last
        /// child first, so the most recently opened copy wins.
        /// </summary>
        public static GameObject Find(string name)
        {
            for (int i = SceneRunner.s_Roots.Count - 1; i >= 0; i--)
            {
                GameObject found = FindActive(SceneRunner.s_Roots[i], name);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.m_ActiveSelf)
            {
                return null;
            }
            if (go.m_Name == name)
            {
                return go;
            }
            List<Transform> children = go.m_Transform.m_Children;
            for (int i = children.Count - 1; i >= 0; i--)
            {
                GameObject found = FindActive(children[i].gameObject, name);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour of this object (private ones included); objects
        /// without such a method are skipped.
        /// </summary>
        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, true);
        }

        void SendMessage(string methodName, object value, bool hasValue)
        {
            if (m_Destroyed)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    SceneRunner.Send(mb, methodName, value, hasValue);
                }
            }
        }
    }
}
