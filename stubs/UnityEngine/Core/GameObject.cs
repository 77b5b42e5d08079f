// Stand-in for the Unity engine's GameObject (runs the game's code here; not the engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly bool m_isAsset;
        internal bool m_keepOnLoad;
        internal bool m_activeSelf = true;
        private readonly Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_isAsset = Resources.s_assetMode;
            if (!m_isAsset)
            {
                EngineLoop.s_objects.Add(this);
            }
            // Every object in this stub gets a RectTransform as its transform, while a new
            // GameObject in Unity gets a plain Transform.
            m_transform = (Transform)Attach(typeof(RectTransform));
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf != value)
            {
                m_activeSelf = value;
                EngineLoop.RefreshTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type type)
        {
            if (m_transform != null && typeof(Transform).IsAssignableFrom(type))
            {
                return m_transform;
            }
            Component c = Attach(type);
            EngineLoop.Activate(c);
            return c;
        }

        internal Component Attach(System.Type type)
        {
            Component c = (Component)System.Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (!m_isAsset)
            {
                EngineLoop.s_components.Add(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t && !c.m_destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        // Active objects only.
        private void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components)
            {
                if (c is T t && !c.m_destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.Collect(found);
            }
        }

        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop.s_objects)
            {
                if (go.name == parts[0] && !go.m_destroyed && (!rootOnly || go.m_transform.parent == null))
                {
                    Transform t = parts.Length > 1 ? go.m_transform.Find(parts[1]) : go.m_transform;
                    if (t != null && t.gameObject.activeInHierarchy)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }
    }
}
