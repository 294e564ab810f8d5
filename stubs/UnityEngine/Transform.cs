// Stand-in for Unity's engine API, written for this project (not Unity's code): Transform, the place of a
// GameObject in the hierarchy with its local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        /// <summary>
        /// The parent (null for a root). Setting it moves the object in the hierarchy and, as in Unity 4, keeps its
        /// world position, rotation and scale, so the local values change; set those after parenting. An asset put
        /// under a scene object joins the scene; a scene object set to null becomes the newest root.
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (ReferenceEquals(value, m_Parent))
                    return;
                for (Transform t = value; (object)t != null; t = t.m_Parent)
                {
                    if (ReferenceEquals(t, this))
                    {
                        Debug.LogError("Cannot make " + name + " a child of its own child " + value.name);
                        return;
                    }
                }
                GameObject go = gameObject;
                bool wasAlive = go.IsAlive;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                if ((object)m_Parent != null)
                    m_Parent.m_Children.Remove(this);
                else
                    SceneRunner.s_Roots.Remove(go);
                m_Parent = value;
                if ((object)value != null)
                {
                    value.m_Children.Add(this);
                    SceneRunner.SetScene(go, value.gameObject.m_InScene);
                    Vector3 parentScale = value.lossyScale;
                    m_LocalPosition = value.InverseTransformPoint(worldPosition);
                    m_LocalRotation = Quaternion.Inverse(value.rotation) * worldRotation;
                    m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                }
                else
                {
                    if (go.m_InScene)
                        SceneRunner.s_Roots.Add(go);
                    m_LocalPosition = worldPosition;
                    m_LocalRotation = worldRotation;
                    m_LocalScale = worldScale;
                }
                SceneRunner.AliveChanged(go, wasAlive);
            }
        }

        static float Divide(float a, float b) => b == 0f ? 0f : a / b;

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        /// <summary>
        /// The child of that name (inactive ones included); a path "a/b" goes down one level per part.
        /// </summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.m_Children.Find(c => c.gameObject.m_Name == part);
                if ((object)current == null)
                    return null;
            }
            return current;
        }

        public Transform FindChild(string name) => Find(name);

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        /// <summary>
        /// The local rotation as Euler angles, each in [0, 360).
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 lossyScale => (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        /// <summary>
        /// Turns the object by the Euler angles, about its own axes (Space.Self) or the world's (Space.World).
        /// </summary>
        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
                m_LocalRotation = m_LocalRotation * turn;
            else
                rotation = turn * rotation;
        }

        /// <summary>
        /// A point in this transform's local space, in world space.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_LocalRotation * Vector3.Scale(point, m_LocalScale) + m_LocalPosition;
            return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        /// <summary>
        /// A world-space point, in this transform's local space.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (object)m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Divide(p.x, m_LocalScale.x), Divide(p.y, m_LocalScale.y), Divide(p.z, m_LocalScale.z));
        }

        /// <summary>
        /// The children, as a copy taken when the loop starts, so children may be destroyed or moved in the loop.
        /// </summary>
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
    }
}
