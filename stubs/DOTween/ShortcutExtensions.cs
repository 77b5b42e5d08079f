// Stand-in for the DOTween plugin's DO... shortcuts (runs the game's code here; not the plugin).
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut makes a Tweener whose start value is read only when it begins, after any
    /// delay, and moves in a straight line to the end value.
    /// </summary>
    public static class ShortcutExtensions
    {
        // Snapping is accepted and not applied.
        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 s = t.position;
                return k => t.position = s + (end - s) * k;
            });
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () =>
            {
                float s = t.position.x;
                return k => { Vector3 p = t.position; p.x = s + (end - s) * k; t.position = p; };
            });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 s = t.localPosition;
                return k => t.localPosition = s + (end - s) * k;
            });
        }

        public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () =>
            {
                float s = t.localPosition.x;
                return k => { Vector3 p = t.localPosition; p.x = s + (end - s) * k; t.localPosition = p; };
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float end, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () =>
            {
                float s = t.anchoredPosition.x;
                return k => { Vector2 p = t.anchoredPosition; p.x = s + (end - s) * k; t.anchoredPosition = p; };
            });
        }

        // Fast takes the short way to the end angles; LocalAxisAdd turns by the given angles.
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 s = t.localEulerAngles;
                Vector3 by = mode == RotateMode.LocalAxisAdd ? end : new Vector3(Turn(end.x - s.x), Turn(end.y - s.y), Turn(end.z - s.z));
                return k => t.localEulerAngles = s + by * k;
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 s = t.localScale;
                return k => t.localScale = s + (end - s) * k;
            });
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        // Swings the scale around its start, vibrato half-waves, ending where it began.
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 s = t.localScale;
                return k =>
                {
                    // Randomness is ignored and all three axes swing together by the same amount,
                    // unlike DOTween, which shakes the scale in random directions.
                    float a = strength * (float)Math.Sin(k * vibrato * Math.PI) * (fadeOut ? 1f - k : 1f);
                    t.localScale = s + new Vector3(a, a, a);
                };
            });
        }

        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            return new Tweener(g, duration, () =>
            {
                float s = g.color.a;
                return k => { Color c = g.color; c.a = s + (end - s) * k; g.color = c; };
            });
        }

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
        {
            return new Tweener(r, duration, () =>
            {
                float s = r.color.a;
                return k => { Color c = r.color; c.a = s + (end - s) * k; r.color = c; };
            });
        }

        public static Tweener DOFade(this CanvasGroup g, float end, float duration)
        {
            return new Tweener(g, duration, () =>
            {
                float s = g.alpha;
                return k => g.alpha = s + (end - s) * k;
            });
        }

        // Stops the tweens made on this target, without their OnComplete.
        public static void DOKill(this Component target)
        {
            // Returns nothing and takes no complete flag, unlike DOTween's DOKill, which returns
            // how many tweens it killed.
            TweenRunner.KillTarget(target);
        }

        static float Turn(float a)
        {
            return a - 360f * (float)Math.Round(a / 360f);
        }
    }
}
