// Stand-in for the Unity engine's player loop: frames, lifecycle messages, destroys (runs the game's code here; not the engine).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const int Awake = 0, Start = 1, Update = 2, LateUpdate = 3, OnEnable = 4, OnDisable = 5, OnDestroy = 6;
        /// <summary>
        /// Only these seven messages are ever sent here; Unity also sends others, such as
        /// FixedUpdate and OnApplicationQuit.
        /// </summary>
        private static readonly string[] MessageNames = { "Awake", "Start", "Update", "LateUpdate", "OnEnable", "OnDisable", "OnDestroy" };
        private static readonly Dictionary<System.Type, MethodInfo[]> _messages = new Dictionary<System.Type, MethodInfo[]>();
        private static readonly List<System.Action<float>> _tickers = new List<System.Action<float>>();
        private static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Component> _held = new List<Component>();
        private static int _hold;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Component> s_components = new List<Component>();
        internal static int s_frame;

        public static event System.Action OnReset;

        public static void AddTicker(System.Action<float> tick)
        {
            _tickers.Add(tick);
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            double end = Time.s_time + seconds - 1e-4;
            while (Time.s_time < end)
            {
                Step(dt);
            }
        }

        public static void Step(float dt = 0.02f)
        {
            s_frame++;
            Time.deltaTime = dt;
            Time.s_time += dt;
            foreach (Component c in s_components.ToArray())
            {
                if (c.m_enabledCalled && !c.m_started && !c.m_destroyed)
                {
                    c.m_started = true;
                    Send(c, Start);
                }
            }
            Each(Update);
            Coroutines.Tick(false);
            foreach (System.Action<float> tick in _tickers.ToArray())
            {
                tick(dt);
            }
            Each(LateUpdate);
            Coroutines.Tick(true);
            System.Predicate<KeyValuePair<Object, float>> due = d => d.Value <= Time.s_time + 1e-4;
            List<KeyValuePair<Object, float>> now = _destroys.FindAll(due);
            _destroys.RemoveAll(due);
            now.ForEach(d => DestroyNow(d.Key));
            SceneManagement.SceneManager.LoadPending();
        }

        public static void Reset()
        {
            // Objects made by OnDestroy handlers go too.
            for (int pass = 0; pass < 5 && s_objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_objects.ToArray())
                {
                    DestroyNow(go.transform.root.gameObject);
                }
            }
            s_objects.ForEach(go => go.m_destroyed = true);
            s_objects.Clear();
            s_components.Clear();
            _destroys.Clear();
            _held.Clear();
            _hold = 0;
            Coroutines.Clear();
            SceneManagement.SceneManager.Clear();
            Resources.Clear();
            Time.s_time = 0;
            Time.deltaTime = 0f;
            s_frame = 0;
            OnReset?.Invoke();
        }

        private static void Each(int message)
        {
            foreach (Component c in s_components.ToArray())
            {
                if (c.m_enabledCalled && c.m_started)
                {
                    Send(c, message);
                }
            }
        }

        // Runs build with Awake/OnEnable of new components held back until it returns, as a scene file loads.
        internal static void Hold(System.Action build)
        {
            _hold++;
            try
            {
                build();
            }
            finally
            {
                _hold--;
            }
            while (_hold == 0 && _held.Count > 0)
            {
                Component[] held = _held.ToArray();
                _held.Clear();
                foreach (Component c in held)
                {
                    Refresh(c);
                }
            }
        }

        internal static void Activate(Component c)
        {
            if (_hold > 0)
            {
                _held.Add(c);
            }
            else
            {
                Refresh(c);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                Activate(c);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        // Brings a component's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
        internal static void Refresh(Component c)
        {
            if (c.m_destroyed || c.m_gameObject.m_isAsset)
            {
                return;
            }
            bool active = c.m_gameObject.activeInHierarchy;
            if (active && !c.m_awoken)
            {
                c.m_awoken = true;
                Send(c, Awake);
                active = c.m_gameObject.activeInHierarchy;
            }
            bool on = active && c.selfEnabled && !c.m_destroyed;
            if (on != c.m_enabledCalled)
            {
                c.m_enabledCalled = on;
                Send(c, on ? OnEnable : OnDisable);
            }
            if (!active && c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
            }
        }

        private static void Send(Component c, int message)
        {
            MethodInfo m = Messages(c.GetType())[message];
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(c, null);
                if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        // The most-derived declaration of each message, private or public.
        private static MethodInfo[] Messages(System.Type type)
        {
            if (!_messages.TryGetValue(type, out MethodInfo[] found))
            {
                found = new MethodInfo[MessageNames.Length];
                for (int i = 0; i < found.Length; i++)
                {
                    for (System.Type t = type; t != typeof(Object) && found[i] == null; t = t.BaseType)
                    {
                        found[i] = t.GetMethod(MessageNames[i], BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
                    }
                }
                _messages[type] = found;
            }
            return found;
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            _destroys.Add(new KeyValuePair<Object, float>(obj, (float)Time.s_time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is ignored silently here; Unity keeps it too but logs an
            // error.
            if (Object.IsNull(obj) || obj is Transform)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.m_parent?.m_children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c)
            {
                c.m_gameObject.m_components.Remove(c);
                DestroyComponent(c);
            }
            obj.m_destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_components.ToArray())
            {
                DestroyComponent(c);
            }
            go.m_destroyed = true;
            s_objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_enabledCalled)
            {
                c.m_enabledCalled = false;
                Send(c, OnDisable);
            }
            if (c.m_awoken)
            {
                Send(c, OnDestroy);
            }
            c.m_destroyed = true;
            s_components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Coroutines.CancelInvoke(mb, null);
            }
        }
    }

    public static class Time
    {
        internal static double s_time;

        public static float time
        {
            get { return (float)s_time; }
        }

        /// <summary>
        /// Set straight from Step's dt here; Unity measures real frame time, scales it by
        /// Time.timeScale and caps it at Time.maximumDeltaTime.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }
}
