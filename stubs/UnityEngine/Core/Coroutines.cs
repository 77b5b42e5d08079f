// Stand-in for the Unity engine's coroutine scheduler and yield instructions (runs the game's code here; not the engine).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal MonoBehaviour m_owner;
        internal object m_wait;
        internal double m_resumeAt;
        internal int m_frame;
        internal bool m_done;
    }

    // Runs coroutines and Invoke calls for the loop.
    internal static class Coroutines
    {
        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        private static readonly List<Coroutine> _running = new List<Coroutine>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_owner = owner };
            co.m_stack.Push(routine);
            _running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            co.m_done = true;
            _running.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in _running.FindAll(c => c.m_owner == (object)owner))
            {
                Stop(co);
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float time)
        {
            _invokes.Add(new Invocation { target = target, method = method, due = Time.s_time + time });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            _invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static void Clear()
        {
            foreach (Coroutine co in _running)
            {
                co.m_done = true;
            }
            _running.Clear();
            _invokes.Clear();
        }

        internal static void Tick(bool endOfFrame)
        {
            if (!endOfFrame)
            {
                foreach (Invocation i in _invokes.ToArray())
                {
                    if (i.due <= Time.s_time + 1e-4 && _invokes.Remove(i) && !i.target.m_destroyed)
                    {
                        Call(i);
                    }
                }
            }
            foreach (Coroutine co in _running.ToArray())
            {
                if (!co.m_done && Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
        }

        private static void Call(Invocation i)
        {
            for (System.Type t = i.target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(i.method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(i.target, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException.ToString());
                    }
                    return;
                }
            }
            Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || EngineLoop.s_frame <= co.m_frame)
            {
                return false;
            }
            // Unity counts these seconds in scaled time; this stub has no time scale.
            if (w is WaitForSeconds)
            {
                return Time.s_time + 1e-4 >= co.m_resumeAt;
            }
            if (w is Coroutine other)
            {
                return other.m_done;
            }
            if (w is AsyncOperation op)
            {
                return op.isDone;
            }
            return !(w is CustomYieldInstruction custom) || !custom.keepWaiting;
        }

        // Runs the coroutine to its next yield.
        private static void Advance(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.ToString());
                    Stop(co);
                    return;
                }
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0)
                    {
                        // Those waiting on it go on in the same frame.
                        Stop(co);
                        foreach (Coroutine waiting in _running.FindAll(c => c.m_wait == co))
                        {
                            Advance(waiting);
                        }
                    }
                    continue;
                }
                object w = top.Current;
                if (w is IEnumerator nested && !(w is CustomYieldInstruction))
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = w;
                co.m_frame = EngineLoop.s_frame;
                if (w is WaitForSeconds s)
                {
                    co.m_resumeAt = Time.s_time + s.m_seconds;
                }
                return;
            }
        }
    }
}
