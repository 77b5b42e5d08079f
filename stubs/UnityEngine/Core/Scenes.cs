// Stand-in for the Unity engine's scene loading: SceneManager, Scene, AsyncOperation (runs the game's code here; not the engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress
        {
            // Progress is only 0 or 1 here; Unity reports intermediate values while a scene loads.
            get { return isDone ? 1f : 0f; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, System.Action> _builders = new Dictionary<string, System.Action>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> _pending = new List<KeyValuePair<string, AsyncOperation>>();
        private static string _active;

        public static void Register(string name, System.Action build)
        {
            _builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = _active };
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName))
            {
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            _pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName))
            {
                // Current root objects are destroyed at once in this stub, whereas Unity completes
                // a LoadScene call in the next frame.
                Load(sceneName);
            }
        }

        // Runs a test's scene-building code as a scene file loads: Awake/OnEnable after it returns.
        public static void Build(System.Action build)
        {
            EngineLoop.Hold(build);
        }

        private static bool Known(string sceneName)
        {
            if (!_builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            }
            return _builders.ContainsKey(sceneName);
        }

        private static void Load(string sceneName)
        {
            foreach (GameObject go in EngineLoop.s_objects.ToArray())
            {
                if (go.transform.parent == null && !go.m_keepOnLoad)
                {
                    EngineLoop.DestroyNow(go);
                }
            }
            _active = sceneName;
            EngineLoop.Hold(_builders[sceneName]);
        }

        internal static void LoadPending()
        {
            while (_pending.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> next = _pending[0];
                _pending.RemoveAt(0);
                Load(next.Key);
                next.Value.isDone = true;
            }
        }

        internal static void Clear()
        {
            _builders.Clear();
            _pending.Clear();
            _active = null;
        }
    }
}
