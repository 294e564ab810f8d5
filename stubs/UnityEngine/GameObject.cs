// Stand-in for Unity's engine API, written for this project (not Unity's code): GameObject, a named node of the
// scene hierarchy that holds components.
using System;
using System.Collections.Generic;
using System.Linq;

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

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public Collider collider => GetComponent<Collider>();
        public int layer { get; set; }
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && ((object)m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        // In the scene, not destroyed and active with all its parents: its components can get messages.
        internal bool IsAlive => !m_Destroyed && m_InScene && activeInHierarchy;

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

        public Component GetComponent(Type type) => m_Components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>
        /// The first component of type T on this object or its children, depth first, on active objects only.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// All components of type T on this object and its children, depth first, on active objects only.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found) where T : Component
        {
            if (includeInactive || go.activeInHierarchy)
            {
                found.AddRange(go.m_Components.OfType<T>());
                go.m_Transform.m_Children.ForEach(child => CollectInChildren(child.gameObject, includeInactive, found));
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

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
                SceneRunner.WakeUp(c);
            return c;
        }

        /// <summary>
        /// The active scene object of that name: the newest root is searched first and, under an object, the last
        /// child first, so the most recently opened copy wins. A name with '/' is a path, as in Unity: "Row/Button"
        /// is a Button whose parent is named Row; "/Root/Button" also needs Root to be a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            return FindActive(SceneRunner.s_Roots, name);
        }

        static GameObject FindActive(List<GameObject> objects, string name)
        {
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                GameObject go = objects[i];
                GameObject found = !go.m_ActiveSelf ? null : Matches(go, name) ? go : FindActive(go.m_Transform.m_Children.ConvertAll(t => t.gameObject), name);
                if ((object)found != null)
                    return found;
            }
            return null;
        }

        static bool Matches(GameObject go, string path)
        {
            int slash = path.LastIndexOf('/');
            if (go.m_Name != path.Substring(slash + 1))
                return false;
            Transform parent = go.m_Transform.m_Parent;
            return slash < 0 || (slash == 0 ? (object)parent == null : (object)parent != null && Matches(parent.gameObject, path.Substring(0, slash)));
        }

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour of this object (private ones included); objects
        /// without such a method are skipped.
        /// </summary>
        public void SendMessage(string methodName) => SendMessage(methodName, null, false);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, true);

        void SendMessage(string methodName, object value, bool hasValue)
        {
            foreach (MonoBehaviour b in m_Components.OfType<MonoBehaviour>().ToArray())
            {
                if (!m_Destroyed)
                    SceneRunner.Send(b, methodName, value, hasValue);
            }
        }
    }
}
