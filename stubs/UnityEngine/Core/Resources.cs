// Stand-in for the Unity engine's Resources: prefabs the host registers, blank placeholders for art (runs the game's code here; not the engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, System.Func<GameObject>> _prefabs = new Dictionary<string, System.Func<GameObject>>();
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        internal static bool s_assetMode;

        public static void Register(string path, System.Func<GameObject> build)
        {
            _prefabs[path] = build;
        }

        public static T Load<T>(string path) where T : Object
        {
            bool prefab = typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T));
            string key = prefab ? path : typeof(T).FullName + ":" + path;
            if (!_loaded.TryGetValue(key, out Object asset))
            {
                if (prefab && _prefabs.TryGetValue(path, out System.Func<GameObject> build))
                {
                    bool wasAsset = s_assetMode;
                    s_assetMode = true;
                    try
                    {
                        asset = build();
                    }
                    finally
                    {
                        s_assetMode = wasAsset;
                    }
                }
                else if (!prefab)
                {
                    // A non-prefab type with no asset still gets a new blank instance named after
                    // the path, whereas Unity's Resources.Load returns null when nothing is at
                    // that path.
                    asset = (Object)System.Activator.CreateInstance(typeof(T), true);
                    asset.name = path;
                }
                _loaded[key] = asset;
            }
            GameObject go = asset as GameObject;
            return go != null && typeof(T) != typeof(GameObject) ? go.GetComponent<T>() : asset as T;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing and returns an operation that is already done, unlike Unity, which
            // frees unused assets.
            return new AsyncOperation { isDone = true };
        }

        internal static void Clear()
        {
            _prefabs.Clear();
            _loaded.Clear();
        }
    }
}
