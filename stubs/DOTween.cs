// Stand-in for DOTween (DG.Tweening): linear tweens on scaled time, moved each frame by a behaviour that is put into
// the scene on first use.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tween
    {
        internal Component target;
        internal float delay, duration, time;
        internal System.Action<float> apply;
        internal System.Action complete;

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween OnComplete(System.Action action)
        {
            complete = action;
            return this;
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        internal static DOTweenComponent instance;
        internal List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.time += Time.deltaTime;
                float done = (tween.time - tween.delay) / tween.duration;
                if (done >= 0f && tweens.Contains(tween))
                {
                    tween.apply(System.Math.Min(done, 1f));
                    if (done >= 1f)
                    {
                        tweens.Remove(tween);
                        tween.complete?.Invoke();
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, target.color, color => target.color = color, endValue, duration);
        }

        public static Tween DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, target.color, color => target.color = color, endValue, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Add(target, duration, t => target.localScale = from + (endValue - from) * t);
        }

        public static void DOKill(this Component target)
        {
            if (DOTweenComponent.instance != null)
            {
                DOTweenComponent.instance.tweens.RemoveAll(tween => tween.target == target);
            }
        }

        static Tween Fade(Component target, Color from, System.Action<Color> set, float endValue, float duration)
        {
            // The progress t drives the value directly, with no easing, whereas DOTween's own
            // tweens default to Ease.OutQuad.
            return Add(target, duration, t => set(new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * t)));
        }

        static Tween Add(Component target, float duration, System.Action<float> apply)
        {
            if (DOTweenComponent.instance == null || !DOTweenComponent.instance.gameObject.activeInHierarchy)
            {
                DOTweenComponent.instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            Tween tween = new Tween { target = target, duration = duration, apply = apply };
            DOTweenComponent.instance.tweens.Add(tween);
            return tween;
        }
    }
}
