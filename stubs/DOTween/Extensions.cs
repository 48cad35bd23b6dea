// Stand-in for DOTween's shortcut extensions (ShortcutExtensions, DOTweenModuleUI) and TweenSettingsExtensions.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>snapping rounds every value to a whole number.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Register(new TweenerCore<Vector3>(target, () => target.position, v => target.position = v,
                (a, b, t) => Snap(a + (b - a) * t, snapping), endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Register(new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v,
                (a, b, t) => a + (b - a) * t, endValue, duration));
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Register(new TweenerCore<float>(target, () => target.alpha, v => target.alpha = v,
                (a, b, t) => a + (b - a) * t, endValue, duration));
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>The tween starts when the ones appended before it have finished.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            // The sequence's own state is not checked, so a started or killed sequence still takes
            // the tween; DOTween refuses that.
            if (t != null && t.active && !t.started && t.sequenceParent == null) s.Add(t);
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>true: the tween moves by unscaled time, ignoring Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
    }
}
