// Stand-in for DOTween (DG.Tweening): the tweens the game calls. The value moves on the engine's
// frames, and the OnComplete callback runs when it is there.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal Action onComplete;

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Play(target, target.alpha, endValue, duration, value => target.alpha = value);
        }

        public static Tween DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Play(target, target.anchoredPosition.x, endValue, duration, value => target.anchoredPosition = new Vector2(value, target.anchoredPosition.y));
        }

        private static Tween Play(object target, float from, float to, float duration, Action<float> set)
        {
            Tween tween = new Tween();
            Engine.StartCoroutine(target, Move(tween, from, to, duration, set));
            return tween;
        }

        private static IEnumerator Move(Tween tween, float from, float to, float duration, Action<float> set)
        {
            double start = Engine.Now;
            for (double done = 0; done < 1;)
            {
                yield return null;
                // Progress grows linearly with real clock seconds; DOTween's default ease is
                // OutQuad and it runs on scaled game time unless set otherwise.
                done = Math.Min(1, (Engine.Now - start) / duration);
                set(from + (to - from) * (float)done);
            }
            tween.onComplete?.Invoke();
        }
    }
}
