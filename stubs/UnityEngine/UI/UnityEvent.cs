// Stand-in for Unity's UnityEvent and UnityAction (runs the game's code here; not the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_calls.Remove(call);
        }

        public void Invoke()
        {
            // A copy, so a listener may add or remove listeners while this runs.
            foreach (var call in m_calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_calls.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var call in m_calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
