// Stand-in for the Unity engine's Instantiate copy: a deep copy of a GameObject tree (runs the game's code here; not the engine).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly object Keep = new object();

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source == null)
            {
                Object copy = (Object)System.Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, original.GetType(), map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            EngineLoop.Hold(() =>
            {
                List<Component> pairs = new List<Component>();
                GameObject root = CopyTree(source, map, pairs);
                for (int i = 0; i < pairs.Count; i += 2)
                {
                    CopyFields(pairs[i], pairs[i + 1], pairs[i].GetType(), map);
                }
                // The copy is a root where the original is in the world, or where asked.
                root.name = source.name + "(Clone)";
                root.transform.position = position ?? source.transform.position;
                root.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
                EngineLoop.RefreshTree(root);
            });
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            foreach (Component c in source.m_components)
            {
                Component d = c is Transform ? copy.transform : copy.Attach(c.GetType());
                map[c] = d;
                pairs.Add(c);
                pairs.Add(d);
            }
            foreach (Transform child in source.transform.m_children)
            {
                Transform t = CopyTree(child.gameObject, map, pairs).transform;
                t.m_parent = copy.transform;
                copy.transform.m_children.Add(t);
            }
            return copy;
        }

        // Copies the fields the engine would serialize; delegates only inside UnityEvents, re-pointed to the copies.
        private static void CopyFields(object from, object to, System.Type type, Dictionary<object, object> map, bool inEvent = false, int depth = 0)
        {
            for (System.Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    // Every non-readonly field without NonSerialized is copied here, private ones
                    // included; Unity's Instantiate copies only public or SerializeField fields
                    // and leaves the rest at the copy's initial values.
                    if (f.IsDefined(typeof(System.NonSerializedAttribute), false) || f.IsInitOnly || (!inEvent && typeof(System.Delegate).IsAssignableFrom(f.FieldType)))
                    {
                        continue;
                    }
                    object v = Copy(f.GetValue(from), map, inEvent, depth);
                    if (v != Keep)
                    {
                        f.SetValue(to, v);
                    }
                }
            }
        }

        private static object Copy(object v, Dictionary<object, object> map, bool inEvent, int depth)
        {
            if (v == null || v is string || depth > 8)
            {
                return v;
            }
            if (map.TryGetValue(v, out object mapped))
            {
                return mapped;
            }
            System.Type t = v.GetType();
            if (v is Object || t.IsValueType)
            {
                return v;
            }
            if (v is System.Delegate d)
            {
                return inEvent ? Retarget(d, map) : Keep;
            }
            if (v is System.Array a)
            {
                System.Array n = System.Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(Copy(a.GetValue(i), map, inEvent, depth + 1), i);
                }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)System.Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    n.Add(Copy(item, map, inEvent, depth + 1));
                }
                return n;
            }
            bool isEvent = false;
            for (System.Type b = t; b != null; b = b.BaseType)
            {
                isEvent |= b.Name.StartsWith("UnityEvent");
            }
            if (isEvent || (t.IsDefined(typeof(System.SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                CopyFields(v, n, t, map, inEvent || isEvent, depth + 1);
                return n;
            }
            // Engine-unsaved system objects (dictionaries, sets...) keep the copy's own; other classes are shared.
            return t.Assembly == typeof(object).Assembly ? Keep : v;
        }

        private static System.Delegate Retarget(System.Delegate d, Dictionary<object, object> map)
        {
            System.Delegate result = null;
            foreach (System.Delegate one in d.GetInvocationList())
            {
                result = System.Delegate.Combine(result, one.Target != null && map.TryGetValue(one.Target, out object target)
                    ? System.Delegate.CreateDelegate(one.GetType(), target, one.Method) : one);
            }
            return result;
        }
    }
}
