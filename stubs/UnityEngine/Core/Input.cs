// Stand-in for the Unity engine's Input, Screen and Camera, plus TouchScreen, the host's finger on the screen (runs the game's code here; not the engine).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// In this stub, width and height start at 1280 by 720 and can be set; in Unity,
        /// Screen.width and Screen.height are read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Gives the first enabled camera on an active object without any tag check, unlike Unity,
        /// whose Camera.main returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in EngineLoop.s_components)
                {
                    if (c is Camera cam && cam.enabled && !cam.m_destroyed && cam.gameObject.activeInHierarchy)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Treats every camera as orthographic and ignores its rotation; Unity also projects
        /// through perspective and rotated cameras.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3((d.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (d.y / orthographicSize + 1f) * 0.5f * Screen.height, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }
    }

    public static class TouchScreen
    {
        public static void Tap(GameObject go)
        {
            PointerEventData data = Down(go);
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
        }

        public static PointerEventData Down(GameObject go)
        {
            return Down(go, go.transform.position);
        }

        public static void Drag(GameObject go, params Vector3[] worldPoints)
        {
            PointerEventData data = Down(go, worldPoints.Length > 0 ? worldPoints[0] : go.transform.position);
            Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
            for (int i = 0; i < worldPoints.Length; i++)
            {
                if (i > 0)
                {
                    EngineLoop.Step();
                }
                Move(data, worldPoints[i]);
                Send<IDragHandler>(go, h => h.OnDrag(data));
            }
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
        }

        private static PointerEventData Down(GameObject go, Vector3 world)
        {
            PointerEventData data = new PointerEventData { pointerPress = go, pointerDrag = go, pointerEnter = go };
            Move(data, world);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            return data;
        }

        private static void Move(PointerEventData data, Vector3 world)
        {
            Camera cam = Camera.main;
            Vector3 screen = cam != null ? cam.WorldToScreenPoint(world) : world;
            data.position = screen;
            Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
        }

        // To every enabled handler on the nearest object from go (if active) up its parents that has one.
        private static void Send<T>(GameObject go, System.Action<T> call)
        {
            for (Transform t = go.activeInHierarchy ? go.transform : null; t != null; t = t.parent)
            {
                List<T> handlers = new List<T>();
                foreach (Component c in t.gameObject.m_components)
                {
                    if (c is T h && !c.m_destroyed && (!(c is Behaviour b) || b.enabled))
                    {
                        handlers.Add(h);
                    }
                }
                if (handlers.Count > 0)
                {
                    handlers.ForEach(call);
                    return;
                }
            }
        }
    }
}
