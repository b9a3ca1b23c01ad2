// Stand-in for DOTween (DG.Tweening): linear tweens of the members that the scripts animate,
// advanced each frame by a hidden, named MonoBehaviour that outlives scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool begun, killed;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (!complete) return;
            if (!begun) begin();
            apply(1f);
            onComplete?.Invoke();
        }

        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed < delay) return;
            if (!begun)
            {
                begun = true;
                begin();
            }
            float t = duration <= 0f ? 1f : (elapsed - delay) / duration;
            if (loops >= 0 && t >= loops)
            {
                killed = true;
                apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                onComplete?.Invoke();
                return;
            }
            int cycle = (int)t;
            float k = t - cycle;
            apply(loopType == LoopType.Yoyo && cycle % 2 == 1 ? 1f - k : k);
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject driver;

        internal static Tweener To(Object target, float duration, Action begin, Action<float> apply)
        {
            if (!driver)
            {
                driver = new GameObject("[DOTween]");
                driver.keep = driver.hidden = true;
                driver.AddComponent<Driver>();
            }
            var tween = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        class Driver : MonoBehaviour
        {
            private void Update()
            {
                foreach (var tween in tweens.ToList())
                {
                    if (!tween.killed && tween.target) tween.Advance(Time.deltaTime);
                    if (tween.killed || !tween.target) tweens.Remove(tween);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.color.a, k =>
            {
                var c = target.color;
                target.color = new Color(c.r, c.g, c.b, Mathf.Lerp(from, endValue, k));
            });
        }

        public static Tweener DOText(this Text target, string endValue, float duration) =>
            DOTween.To(target, duration, () => { }, k => target.text = endValue.Substring(0, (int)(endValue.Length * k)));

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.To(target, duration, () => from = target.localScale, k => target.localScale = Vector3.Lerp(from, endValue, k));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.localPosition.x, k =>
                target.localPosition = new Vector3(Mathf.Lerp(from, endValue, k), target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default;
            return DOTween.To(target, duration, () => from = target.anchoredPosition, k => target.anchoredPosition = Vector3.Lerp(from, endValue, k));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.anchoredPosition.x, k =>
                target.anchoredPosition = new Vector2(Mathf.Lerp(from, endValue, k), target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.anchoredPosition.y, k =>
                target.anchoredPosition = new Vector2(target.anchoredPosition.x, Mathf.Lerp(from, endValue, k)));
        }
    }
}
