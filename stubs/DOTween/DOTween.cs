// Stand-in for DOTween: DOLocalMoveX/Y on a transform and DOFade on an Image or a CanvasGroup, with
// SetRelative, SetEase, SetLoops (-1: restart forever) and OnComplete; DOKill drops a target's
// tweens. Tweens advance with game time each frame; a duration of 0 applies at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only two curves exist here, while DOTween's Ease has many more; OutQuad is the default, as
    /// in DOTween.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public delegate void TweenCallback();

    public class Tween
    {
        internal readonly UnityEngine.Object Target;
        readonly Func<float> _get;
        readonly Action<float> _set;
        readonly float _value;
        readonly float _duration;
        float _from, _to, _elapsed;
        bool _begun;
        int _loopsDone;

        internal bool Relative;
        internal Ease Ease = Ease.OutQuad;
        internal int Loops = 1;
        internal TweenCallback Complete;

        internal Tween(UnityEngine.Object target, Func<float> get, Action<float> set, float value, float duration)
        {
            Target = target;
            _get = get;
            _set = set;
            _value = value;
            _duration = duration;
            if (duration <= 0f) _set(value);
            DOTween.Tweens.Add(this);
        }

        /// <summary>
        /// Advances by dt; false once the tween has completed.
        /// </summary>
        internal bool Step(float dt)
        {
            if (_duration <= 0f)
            {
                Complete?.Invoke();
                return false;
            }
            if (!_begun)
            {
                _begun = true;
                _from = _get();
                _to = Relative ? _from + _value : _value;
            }
            _elapsed += dt;
            while (_elapsed >= _duration)
            {
                if (Loops != -1 && ++_loopsDone >= Loops)
                {
                    _set(_to);
                    Complete?.Invoke();
                    return false;
                }
                _elapsed -= _duration;
            }
            float t = _elapsed / _duration;
            if (Ease == Ease.OutQuad) t = t * (2f - t);
            _set(_from + (_to - _from) * t);
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Tweens = new List<Tween>();

        internal static void Step(float dt)
        {
            foreach (Tween tween in Tweens.ToList())
            {
                if (tween.Target == null || !tween.Step(dt)) Tweens.Remove(tween);
            }
        }

        internal static void Reset()
        {
            Tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// This stub takes no complete flag, unlike DOTween's DOKill. The removed tweens stop where
        /// they are, and their OnComplete never runs.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Tweens.RemoveAll(x => x.Target == target);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, () => target.localPosition.x, v => target.localPosition = new Vector3(v, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tween(target, () => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, duration);
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tween(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tween(target, () => target.color.a, v => target.color.a = v, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.Relative = isRelative;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.Ease = ease;
            return t;
        }

        /// <summary>
        /// This stub has no LoopType argument, so every loop restarts from the start value, as
        /// DOTween's default Restart does; there is no Yoyo or Incremental.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.Loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.Complete = action;
            return t;
        }
    }
}
