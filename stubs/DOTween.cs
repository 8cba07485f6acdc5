// Stand-in for DOTween (DG.Tweening): the tweens the game's scripts start, moving their value
// frame by frame in the stand-in player loop and calling OnComplete once at the end.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening {
    public class Tween {
        Action complete;

        internal Tween (float duration, Action<float> set) => PlayerLoop.tweens.Add (Run (duration, set));

        /// <summary>
        /// The value moves linearly here, unlike DOTween, whose default ease is OutQuad.
        /// </summary>
        IEnumerator Run (float duration, Action<float> set) {
            for (float t = Time.deltaTime; t < duration; t += Time.deltaTime) {
                set (t / duration);
                yield return 0;
            }
            set (1);
            complete?.Invoke ();
        }

        public Tween OnComplete (Action action) {
            complete = action;
            return this;
        }
    }

    public static class ShortcutExtensions {
        public static Tween DOMove (this Transform target, Vector3 to, float duration) {
            var from = target.position;
            return new Tween (duration, k => target.position = from + (to - from) * k);
        }

        public static Tween DOScale (this Transform target, Vector3 to, float duration) {
            var from = target.localScale;
            return new Tween (duration, k => target.localScale = from + (to - from) * k);
        }

        public static Tween DOFade (this SpriteRenderer target, float to, float duration) {
            var from = target.color.a;
            return new Tween (duration, k => target.color = target.color with { a = Mathf.Lerp (from, to, k) });
        }
    }
}
