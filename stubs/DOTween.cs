// Stand-in for DOTween (DG.Tweening): linear tweens from the current value to the end, stepped by
// the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Func<float, bool>> tweens = new List<Func<float, bool>>();

        /// <summary>Kills every tween.</summary>
        public static void Clear(bool destroy = false) => tweens.Clear();

        /// <summary>A duration of 0 sets the end at once.</summary>
        internal static void Add(float duration, Action<float> apply)
        {
            float elapsed = 0;
            if (duration <= 0)
                apply(1f);
            else
                tweens.Add(dt =>
                {
                    elapsed += dt;
                    apply(Math.Min(1f, elapsed / duration));
                    return elapsed >= duration;
                });
        }

        internal static void Step(float dt) => tweens.RemoveAll(tween => tween(dt));
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// These shortcuts return void, unlike DOTween's, which return the tween for chaining.
        /// </summary>
        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            DOTween.Add(duration, k => target.position = start + (endValue - start) * k);
        }

        /// <summary>
        /// The snapping argument is ignored here; in DOTween, true rounds the values to integers.
        /// </summary>
        public static void DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.sizeDelta;
            DOTween.Add(duration, k => target.sizeDelta = start + ((Vector3)endValue - start) * k);
        }

        public static void DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = target.alpha;
            DOTween.Add(duration, k => target.alpha = Mathf.Lerp(start, endValue, k));
        }
    }
}
