// Stand-in for DOTween's shortcut extensions (DG.Tweening ShortcutExtensions/43/46): the DO*
// tweens the game calls on transforms, sprite renderers and uGUI graphics.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut reads the target's value when the tween starts and moves it linearly to the
    /// end value; shake and punch wobble around the start and end where they began.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return f => target.position = from + (endValue - from) * f;
            });
        }

        /// <summary>Straight segments from the start through every way point, at even speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3[] points = new Vector3[path.Length + 1];
                points[0] = target.position;
                path.CopyTo(points, 1);
                float[] lengths = new float[path.Length];
                float total = 0;
                for (int i = 0; i < lengths.Length; i++)
                {
                    lengths[i] = (points[i + 1] - points[i]).magnitude;
                    total += lengths[i];
                }
                return f =>
                {
                    float d = f * total;
                    int i = 0;
                    while (i < lengths.Length - 1 && d > lengths[i])
                    {
                        d -= lengths[i];
                        i++;
                    }
                    float part = lengths[i] > 0 ? Math.Min(d / lengths[i], 1) : 1;
                    target.position = points[i] + (points[i + 1] - points[i]) * part;
                };
            });
        }

        /// <summary>Swings the rotation by punch, vibrato times, fading out back to the start.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                return f => target.eulerAngles = from + punch * ((float)Math.Sin(vibrato * Math.PI * f) * (1 - f));
            });
        }

        /// <summary>
        /// Fast turns each axis the shortest way to the end angle; FastBeyond360 turns the whole
        /// difference, full turns included.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 turn = endValue - from;
                if (mode == RotateMode.Fast)
                {
                    turn = new Vector3(Shortest(turn.x), Shortest(turn.y), Shortest(turn.z));
                }
                return f => target.eulerAngles = from + turn * f;
            });
        }

        private static float Shortest(float angle)
        {
            angle %= 360;
            return angle > 180 ? angle - 360 : angle <= -180 ? angle + 360 : angle;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return f => target.localScale = from + (endValue - from) * f;
            });
        }

        /// <summary>
        /// Moves the position around the start by up to strength, vibrato times per second, and
        /// back to the start at the end (shrinking when fadeOut).
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return f =>
                {
                    double a = 2 * Math.PI * vibrato * duration * f;
                    float s = f >= 1 ? 0 : strength * (fadeOut ? 1 - f : 1);
                    target.position = from + new Vector3((float)Math.Sin(a) * s, (float)Math.Cos(a * 1.3) * s, 0);
                };
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return f => target.color = Lerp(from, new Color(from.r, from.g, from.b, endValue), f);
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return f => target.anchoredPosition = new Vector2(from + (endValue - from) * f, target.anchoredPosition.y);
            });
        }

        /// <summary>Colour tween of a uGUI Image or Text.</summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return f => target.color = Lerp(from, endValue, f);
            });
        }

        /// <summary>Alpha tween of a uGUI Image or Text.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return f => target.color = Lerp(from, new Color(from.r, from.g, from.b, endValue), f);
            });
        }

        private static Color Lerp(Color a, Color b, float f) => new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
    }
}
