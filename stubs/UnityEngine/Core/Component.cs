// Stand-in for the Unity engine's Component and Behaviour (runs the game's code here; not the engine).
namespace UnityEngine
{
    public class Component : Object
    {
        [System.NonSerialized] internal GameObject m_gameObject;
        [System.NonSerialized] internal bool m_awoken;
        [System.NonSerialized] internal bool m_started;
        [System.NonSerialized] internal bool m_enabledCalled;

        public GameObject gameObject
        {
            // Still returns the object after the component is destroyed, where Unity throws
            // MissingReferenceException.
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        internal virtual bool selfEnabled
        {
            get { return true; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    EngineLoop.Activate(this);
                }
            }
        }

        internal override bool selfEnabled
        {
            get { return m_enabled; }
        }
    }
}
