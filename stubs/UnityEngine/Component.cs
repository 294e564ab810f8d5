// Stand-in for Unity's engine API, written for this project (not Unity's code): Component, Behaviour,
// MonoBehaviour (coroutines) and the colliders.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        // The stand-in's bookkeeping; Instantiate does not copy fields declared here.
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableSent;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();

        // Whether the component counts as enabled (a Behaviour or a Collider can be switched off).
        internal virtual bool IsEnabled => true;

        // On a live object and enabled: it gets OnEnable, Start and the per-frame messages.
        internal bool IsLive => !m_Destroyed && (object)m_GameObject != null && m_GameObject.IsAlive && IsEnabled;

        internal override string GetName() => m_GameObject.name;
        internal override void SetName(string value) => m_GameObject.name = value;

        public T GetComponent<T>() where T : Component => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => m_GameObject.GetComponentsInChildren<T>(false);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        /// <summary>
        /// A disabled behaviour gets no Start, Update, FixedUpdate or LateUpdate. Switching it on a live object
        /// calls OnEnable or OnDisable at once.
        /// </summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if ((object)m_GameObject != null && m_GameObject.IsAlive && value)
                    SceneRunner.WakeUp(this);
                else if ((object)m_GameObject != null && m_GameObject.IsAlive)
                    SceneRunner.Disable(this);
            }
        }

        internal override bool IsEnabled => m_Enabled;
    }

    /// <summary>
    /// Base of the game's scripts. The engine calls their message methods by name (Awake, OnEnable, Start, Update,
    /// ...), private ones and those of base classes included.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine up to its first yield now, then goes on each frame after Update: after `yield return
        /// null` in the next frame, after WaitForSeconds once that much game time has passed, after a WWW in the next
        /// frame (which waits for the reply). It stops when this object is destroyed or deactivated.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => SceneRunner.StartCoroutine(this, routine);

        /// <summary>
        /// In Unity this stops the coroutines started by that method name, not those started from an IEnumerator;
        /// nothing here starts one by name, so it stops nothing.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal override bool IsEnabled => enabled;

        /// <summary>
        /// The world-space box around the collider.
        /// </summary>
        public virtual Bounds bounds => new Bounds(Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The world-space size of the box, for an unrotated collider.
        /// </summary>
        public override Bounds bounds => new Bounds(Vector3.Scale(size, transform.lossyScale));
    }
}
