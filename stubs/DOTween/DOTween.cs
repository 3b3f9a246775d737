// Stand-in for DOTween (DG.Tweening), the tween engine: tweens run linearly from the value when they start to the
// target over their duration in scaled time (Time.deltaTime), stepped each frame by a hidden MonoBehaviour that is
// made on first use, as the real library does. A tween whose target is destroyed stops silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Func<Action<float>> startup;
        internal Action<float> apply;

        // Returns true while the tween still runs; calls onComplete once at the end.
        internal bool Step(float dt)
        {
            if (target == null) return false;
            if (apply == null) apply = startup();
            elapsed += dt;
            float p = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            apply(p);
            if (p < 1f) return true;
            try { onComplete?.Invoke(); }
            catch (Exception e) { Debug.Log("DOTween: onComplete threw " + e); }
            return false;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        // startup runs on the tween's first step: it reads the start value and returns the setter for progress 0..1.
        internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            if (component == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            Tweener t = new Tweener { target = target, duration = duration, startup = startup };
            tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.Step(dt)) tweens.Remove(t);
            }
        }
    }

    // The hidden object's component that steps the tweens every frame.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
