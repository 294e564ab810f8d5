// Stand-in for Unity's engine API, written for this project (not Unity's code): the base of every engine object,
// with Unity's "fake null" for destroyed objects, Instantiate (deep copy of a GameObject tree), Destroy and
// FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string m_Name = "";
        internal bool m_Destroyed;

        /// <summary>
        /// The object's name; a component's name is its GameObject's name.
        /// </summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.m_Destroyed;
            bool yNull = (object)y == null || y.m_Destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Copies a GameObject with its children and components (or a component's GameObject, returning the copied
        /// component). The copy is a scene root named original name + "(Clone)"; its active components get Awake and
        /// OnEnable at once. Other objects (textures, materials) are copied field by field.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if ((object)original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)go == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            return CloneTree(go)[original];
        }

        /// <summary>
        /// Instantiate, with the copy placed at a world position and rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject go ? go.transform : (copy as Component)?.transform;
            if ((object)t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        /// <summary>
        /// Destroys the object at the end of the frame in which t seconds of game time have passed (t = 0: this
        /// frame). A GameObject goes with its children and components; OnDisable and OnDestroy are called then.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null)
                SceneRunner.QueueDestroy(obj, t);
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void DontDestroyOnLoad(Object target)
        {
            // The stand-in has one scene that is never unloaded, so every object already survives.
        }

        /// <summary>
        /// The first active scene object of the type (a component, or a GameObject for typeof(GameObject)).
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in SceneRunner.s_Roots.ToArray())
            {
                if (!root.m_ActiveSelf)
                    continue;
                if (type.IsInstanceOfType(root))
                    return root;
                Component[] found = Array.FindAll(root.GetComponentsInChildren<Component>(), type.IsInstanceOfType);
                if (found.Length > 0)
                    return found[0];
            }
            return null;
        }

        // Copies the tree under original (not in the scene yet), copies the components' fields with references into
        // the tree remapped, then brings the copy into the scene as a root.
        static Dictionary<Object, Object> CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject copy = CopyObject(original, map, sources);
            copy.m_Name = original.m_Name + "(Clone)";
            sources.ForEach(source => CopyFields(source, (Component)map[source], map));
            SceneRunner.SetScene(copy, true);
            SceneRunner.s_Roots.Add(copy);
            if (copy.IsAlive)
                SceneRunner.Activate(copy);
            return map;
        }

        static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(source.m_Name, false);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.layer = source.layer;
            Transform from = source.transform;
            Transform to = go.transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                    sources.Add(c);
                }
            }
            foreach (Transform child in from.m_Children)
            {
                Transform childCopy = CopyObject(child.gameObject, map, sources).transform;
                childCopy.m_Parent = to;
                to.m_Children.Add(childCopy);
            }
            return go;
        }

        // Copies the fields declared below Component (the stand-in's own bookkeeping lives on Component, and fields
        // marked [NonSerialized] keep the copy's own value). References to objects of the copied tree point at their
        // copies, also inside new arrays and lists; delegates are left null; other objects that the new component's
        // constructor already made (a dictionary, say) are kept, so the copy does not share them.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                        f.SetValue(copy, CopyValue(f.GetValue(source), f.GetValue(copy), map));
                }
            }
        }

        static object CopyValue(object value, object fresh, Dictionary<Object, Object> map)
        {
            if (value == null || value is Delegate)
                return null;
            if (value is Object || value is string || value.GetType().IsValueType)
                return Remap(value, map);
            if (value is Array array && array.Rank == 1)
            {
                Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    newArray.SetValue(Remap(array.GetValue(i), map), i);
                return newArray;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList newList = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    newList.Add(Remap(item, map));
                return newList;
            }
            return fresh ?? value;
        }

        static object Remap(object value, Dictionary<Object, Object> map) => value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
    }
}
