// Stands in for DOTween's shortcut extensions (DG.Tweening) on Transform, UI Image and UI Text.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the world position to endValue; with snapping every step is rounded to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Play(new Tweener(target, duration, delegate
            {
                Vector3 start = target.position;
                return delegate(float p)
                {
                    Vector3 value = Lerp(start, endValue, p);
                    if (snapping)
                    {
                        value = new Vector3((float)Math.Round(value.x), (float)Math.Round(value.y), (float)Math.Round(value.z));
                    }
                    target.position = value;
                };
            }));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Play(new Tweener(target, duration, delegate
            {
                Vector3 start = target.localPosition;
                return delegate(float p)
                {
                    target.localPosition = Lerp(start, endValue, p);
                };
            }));
        }

        /// <summary>
        /// Moves only the y of the local position.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Play(new Tweener(target, duration, delegate
            {
                float start = target.localPosition.y;
                return delegate(float p)
                {
                    Vector3 position = target.localPosition;
                    target.localPosition = new Vector3(position.x, Lerp(start, endValue, p), position.z);
                };
            }));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Play(new Tweener(target, duration, delegate
            {
                Vector3 start = target.localScale;
                return delegate(float p)
                {
                    target.localScale = Lerp(start, endValue, p);
                };
            }));
        }

        /// <summary>
        /// Scales all three axes to endValue.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Shakes with strength 1 and 10 swings.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration)
        {
            return DOShakeScale(target, duration, 1f, 10, 90f);
        }

        /// <summary>
        /// Shakes the local scale around its start value: vibrato swings over the duration, each
        /// pushing the other way by strength, fading out to the start value at the end. randomness
        /// (0-180) lets each axis of a swing differ by up to that share of 180.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            return Play(new Tweener(target, duration, delegate
            {
                Vector3 start = target.localScale;
                int swings = Math.Max(vibrato, 1);
                Vector3[] offsets = new Vector3[swings];
                float spread = Math.Clamp(randomness, 0f, 180f) / 180f;
                for (int i = 0; i < swings; i++)
                {
                    float sign = i % 2 == 0 ? 1f : -1f;
                    offsets[i] = new Vector3(
                        sign * (1f + UnityEngine.Random.Range(-spread, spread)),
                        sign * (1f + UnityEngine.Random.Range(-spread, spread)),
                        sign * (1f + UnityEngine.Random.Range(-spread, spread)));
                }
                return delegate(float p)
                {
                    if (p >= 1f)
                    {
                        target.localScale = start;
                        return;
                    }
                    int swing = Math.Min((int)(p * swings), swings - 1);
                    target.localScale = start + offsets[swing] * (strength * (1f - p));
                };
            }));
        }

        /// <summary>
        /// Kills the playing tweens that act on this transform; with complete they first jump to
        /// their end. Tweens placed in a sequence stay with the sequence.
        /// </summary>
        public static int DOKill(this Transform target, bool complete)
        {
            return TweenRunner.KillTarget(target, complete);
        }

        /// <summary>
        /// Fades the image's alpha to endValue.
        /// </summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Play(new Tweener(target, duration, delegate
            {
                float start = target.color.a;
                return delegate(float p)
                {
                    Color color = target.color;
                    target.color = new Color(color.r, color.g, color.b, Lerp(start, endValue, p));
                };
            }));
        }

        /// <summary>
        /// Fades the text's alpha to endValue.
        /// </summary>
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Play(new Tweener(target, duration, delegate
            {
                float start = target.color.a;
                return delegate(float p)
                {
                    Color color = target.color;
                    target.color = new Color(color.r, color.g, color.b, Lerp(start, endValue, p));
                };
            }));
        }

        private static Tweener Play(Tweener tweener)
        {
            TweenRunner.Add(tweener);
            return tweener;
        }

        private static float Lerp(float from, float to, float p)
        {
            return p >= 1f ? to : from + (to - from) * p;
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float p)
        {
            return p >= 1f ? to : new Vector3(Lerp(from.x, to.x, p), Lerp(from.y, to.y, p), Lerp(from.z, to.z, p));
        }
    }
}
