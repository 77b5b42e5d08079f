using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects in code, as a scene file would hold them: the roots every scene has and
/// the objects a script is wired with.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The main camera and the UI root "Canvas" that the scripts find by name.
    /// </summary>
    public static GameObject Roots()
    {
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.orthographicSize = 5;
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    /// <summary>
    /// Adds a T on a new child of parent and wires its unset public object fields.
    /// </summary>
    public static T Add<T>(Transform parent, string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent, false);
        return Fill(go.AddComponent<T>());
    }

    /// <summary>
    /// Gives each unset public field of an object type a fresh object of that type, on a child named
    /// after the field: a GameObject, a Transform, a component (a button gets its image too), or a
    /// blank asset such as a sprite or a clip. Arrays and lists are left to the caller.
    /// </summary>
    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            System.Type t = f.FieldType;
            if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || (Object)f.GetValue(c) != null)
            {
                continue;
            }
            object value;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = new GameObject(f.Name);
                go.transform.SetParent(c.transform, false);
                if (t == typeof(Button) || t == typeof(Toggle))
                {
                    go.AddComponent<Image>();
                }
                value = t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : (object)go.AddComponent(t);
            }
            else
            {
                Object asset = (Object)System.Activator.CreateInstance(t, true);
                asset.name = f.Name;
                value = asset;
            }
            f.SetValue(c, value);
        }
        return c;
    }
}
