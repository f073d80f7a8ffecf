// Replacement for DOTween (DG.Tweening), written from its callers in src/: not DOTween's code.
// DOMove and DOScale move a transform's position or scale from where it was when the tween began to
// the target, linearly over the duration, end exactly on the target and then call OnComplete; DOKill
// stops a transform's tweens where they are, without OnComplete. The host advances the tweens once a
// frame; a tween goes on while its object is inactive and stops when the object is destroyed. Every
// ease is run as a linear curve.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, OutBounce }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal bool isScale;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal int startFrame;
        internal TweenCallback onComplete;

        public Tweener SetEase(Ease ease) => this;
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener { target = target, from = target.position, to = endValue, duration = duration });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener { target = target, isScale = true, from = target.localScale, to = endValue, duration = duration });

        public static void DOKill(this Transform target) => DOTween.Kill(target);
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Tweener tween)
        {
            tween.startFrame = Time.frameCount;
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Called by the host once a frame; a tween first moves in the frame after it began.</summary>
        public static void Update(float dt)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.target == null) { tweens.Remove(tween); continue; }
                if (tween.startFrame == Time.frameCount) continue;
                tween.elapsed += dt;
                float k = tween.duration <= 0 ? 1 : tween.elapsed / tween.duration;
                Vector3 value = k >= 1 ? tween.to : Vector3.Lerp(tween.from, tween.to, k);
                if (tween.isScale) tween.target.localScale = value; else tween.target.position = value;
                if (k < 1) continue;
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }

        internal static void Kill(Transform target) => tweens.RemoveAll(tween => tween.target == target);

        public static void Clear() => tweens.Clear();
    }
}
