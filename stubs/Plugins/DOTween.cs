// Stands in for DOTween (namespaces DG, DG.Tweening, DG.Tweening.Plugins): tweens and sequences
// that advance with the engine's frames. Every tween moves linearly from the value its target has
// when the tween starts to its end value, and lands exactly on the end value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Accepted by SetEase; the curve is not modelled, every tween runs linearly.
    /// </summary>
    public enum Ease
    {
        InBack
    }

    public static class DOTween
    {
        /// <summary>
        /// An empty sequence that starts playing with the next frame.
        /// </summary>
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            TweenRunner.Add(sequence);
            return sequence;
        }

        /// <summary>
        /// Kills every playing tween; with complete, each first jumps to its end.
        /// </summary>
        public static void KillAll(bool complete)
        {
            TweenRunner.KillAll(complete);
        }
    }

    /// <summary>
    /// Base of Tweener and Sequence: a timeline of one loop's length, played loops times
    /// (-1 = forever), then OnComplete.
    /// </summary>
    public abstract class Tween
    {
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal bool killed;

        /// <summary>
        /// Set once the tween is placed in a sequence, which then plays it.
        /// </summary>
        internal bool nested;

        private float position;
        private int completedLoops;
        private bool atLoopStart = true;

        /// <summary>
        /// Length of one loop in seconds.
        /// </summary>
        internal abstract float Duration { get; }

        /// <summary>
        /// The object the tween acts on, or null (sequences).
        /// </summary>
        internal virtual UnityEngine.Object Target
        {
            get { return null; }
        }

        /// <summary>
        /// Brings the tween from loop time from to loop time to. inclusive means from is the start
        /// of a loop, so what sits exactly at from happens too.
        /// </summary>
        internal abstract void Step(float from, float to, bool inclusive);

        /// <summary>
        /// Stops the tween; with complete it first jumps to its end (firing the callbacks on the
        /// way and OnComplete).
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete)
            {
                Step(position, Duration, atLoopStart);
                position = Duration;
                atLoopStart = false;
                if (!killed)
                {
                    killed = true;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                }
            }
            killed = true;
        }

        /// <summary>
        /// Moves the tween on by deltaTime seconds, through as many loop ends as that covers
        /// (at most one per call when a loop takes no time).
        /// </summary>
        internal void Advance(float deltaTime)
        {
            float remaining = deltaTime;
            while (!killed)
            {
                float duration = Duration;
                float to = position + remaining;
                if (to < duration)
                {
                    Step(position, to, atLoopStart);
                    position = to;
                    atLoopStart = false;
                    return;
                }
                Step(position, duration, atLoopStart);
                atLoopStart = false;
                if (killed)
                {
                    return;
                }
                remaining = to - duration;
                completedLoops++;
                if (loops >= 0 && completedLoops >= Math.Max(loops, 1))
                {
                    position = duration;
                    killed = true;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    return;
                }
                position = 0f;
                atLoopStart = true;
                if (duration <= 0f)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// One value of one target moving to an end value. The start value is read when the tween
    /// starts playing; later loops start again from that same value.
    /// </summary>
    public class Tweener : Tween
    {
        private UnityEngine.Object target;
        private float duration;
        private Func<Action<float>> begin;
        private Action<float> apply;
        private bool dropped;

        /// <summary>
        /// begin reads the start value and returns the setter for a progress from 0 to 1 (1 must
        /// set the end value exactly).
        /// </summary>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override UnityEngine.Object Target
        {
            get { return target; }
        }

        internal override void Step(float from, float to, bool inclusive)
        {
            if (dropped)
            {
                return;
            }
            if (target == null)
            {
                // The target was destroyed: the tween is dropped without completing.
                dropped = true;
                killed = true;
                return;
            }
            if (apply == null)
            {
                apply = begin();
            }
            apply(duration > 0f && to < duration ? to / duration : 1f);
        }
    }

    /// <summary>
    /// Tweens and callbacks placed on one timeline. Entries at the same time run in the order they
    /// were added.
    /// </summary>
    public class Sequence : Tween
    {
        private class Entry
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
        }

        private List<Entry> entries = new List<Entry>();
        private float duration;

        internal Sequence()
        {
        }

        internal override float Duration
        {
            get { return duration; }
        }

        /// <summary>
        /// Places tween at the current end of the sequence.
        /// </summary>
        public Sequence Append(Tween tween)
        {
            return Insert(duration, tween);
        }

        /// <summary>
        /// Places tween at time seconds from the start of the sequence.
        /// </summary>
        public Sequence Insert(float time, Tween tween)
        {
            TweenRunner.Remove(tween);
            tween.nested = true;
            Add(new Entry { time = time, tween = tween });
            duration = Math.Max(duration, time + tween.Duration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(duration, callback);
        }

        public Sequence InsertCallback(float time, TweenCallback callback)
        {
            Add(new Entry { time = time, callback = callback });
            duration = Math.Max(duration, time);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        /// <summary>
        /// Keeps entries ordered by time, later additions after earlier ones at the same time.
        /// </summary>
        private void Add(Entry entry)
        {
            int index = entries.Count;
            while (index > 0 && entries[index - 1].time > entry.time)
            {
                index--;
            }
            entries.Insert(index, entry);
        }

        internal override void Step(float from, float to, bool inclusive)
        {
            Entry[] current = entries.ToArray();
            for (int i = 0; i < current.Length && !killed; i++)
            {
                Entry entry = current[i];
                if (entry.time > to)
                {
                    break;
                }
                if (entry.callback != null)
                {
                    if (entry.time > from || (inclusive && entry.time >= from))
                    {
                        entry.callback();
                    }
                    continue;
                }
                float end = entry.time + entry.tween.Duration;
                if (end > from || (inclusive && end >= from))
                {
                    float localFrom = Math.Max(from - entry.time, 0f);
                    float localTo = Math.Min(to - entry.time, entry.tween.Duration);
                    entry.tween.Step(localFrom, localTo, inclusive || from <= entry.time);
                }
            }
        }
    }

    /// <summary>
    /// SetLoops, SetEase and OnComplete for both tweeners and sequences.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Plays the tween loops times in all, each time from its start; -1 plays it forever.
        /// </summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        /// <summary>
        /// Accepted and not modelled: the tween stays linear.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            return tween;
        }

        /// <summary>
        /// Called once after the last loop ends, or on Kill(true).
        /// </summary>
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    /// <summary>
    /// The component on a hidden object that holds the playing top-level tweens and advances them
    /// by Time.deltaTime each frame. When the object is destroyed, its tweens go with it.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;

        private List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            if (instance != null)
            {
                instance.tweens.Remove(tween);
            }
        }

        internal static void KillAll(bool complete)
        {
            if (instance == null)
            {
                return;
            }
            Tween[] current = instance.tweens.ToArray();
            instance.tweens.Clear();
            for (int i = 0; i < current.Length; i++)
            {
                current[i].Kill(complete);
            }
        }

        /// <summary>
        /// Kills the playing tweens whose target is target; returns how many.
        /// </summary>
        internal static int KillTarget(UnityEngine.Object target, bool complete)
        {
            if (instance == null)
            {
                return 0;
            }
            int count = 0;
            Tween[] current = instance.tweens.ToArray();
            for (int i = 0; i < current.Length; i++)
            {
                Tween tween = current[i];
                if (!tween.killed && ReferenceEquals(tween.Target, target))
                {
                    instance.tweens.Remove(tween);
                    tween.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            Tween[] current = tweens.ToArray();
            for (int i = 0; i < current.Length; i++)
            {
                if (!current[i].killed && !current[i].nested)
                {
                    current[i].Advance(deltaTime);
                }
            }
            tweens.RemoveAll(IsDone);
        }

        private static bool IsDone(Tween tween)
        {
            return tween.killed || tween.nested;
        }
    }
}

namespace DG.Tweening.Plugins
{
    /// <summary>
    /// src only imports this namespace; a namespace exists for other assemblies only through a
    /// type in it.
    /// </summary>
    internal static class PluginsNamespace
    {
    }
}
