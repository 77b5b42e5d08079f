// Stand-in for the DOTween plugin's tween manager (runs the game's code here; not the plugin).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Keeps the live tweens and steps each one on every engine tick, then drops finished ones; an
    /// engine reset ends them all.
    /// </summary>
    internal static class TweenRunner
    {
        static readonly List<Tween> s_tweens = new List<Tween>();
        static bool s_hooked;

        internal static void Add(Tween t)
        {
            if (!s_hooked)
            {
                s_hooked = true;
                EngineLoop.AddTicker(Tick);
                EngineLoop.OnReset += () =>
                {
                    s_tweens.ForEach(x => x.m_done = true);
                    s_tweens.Clear();
                };
            }
            s_tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            s_tweens.Remove(t);
        }

        internal static void KillTarget(object target)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                if (ReferenceEquals(t.Target, target))
                {
                    t.Kill();
                }
            }
        }

        static void Tick(float dt)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                t.Tick(dt);
            }
            s_tweens.RemoveAll(t => t.m_done);
        }
    }
}
