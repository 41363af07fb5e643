// Stand-in for DOTween (Demigiant, namespace DG.Tweening): only DOTween.To / DOTween.ToAlpha and Tweener.OnComplete.
// Written from the callers in src/ (DoTweenClass, Shake, FlagShake, MiniMapFollow), not from the published package.
// Tweens are advanced by the engine's frame loop through a hidden "[DOTween]" object, as the real library does;
// ease: DOTween's default OutQuad; the end value is set exactly once elapsed >= duration, then OnComplete runs once.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public static class DOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static GameObject holder;

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return Add(new Tweener(duration,
                () => start = getter(),
                t => setter(start + (endValue - start) * t),
                () => setter(endValue)));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return Add(new Tweener(duration,
                () => start = getter(),
                t => setter(start + (endValue - start) * t),
                () => setter(endValue)));
        }

        /// <summary>Rotation to euler angles; each axis turns the short way (DOTween's RotateMode.Fast): a change of over
        /// half a turn goes round the other way, one turn less, so an end value beyond a full turn still turns (-1080° turns -720°).</summary>
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return Add(new Tweener(duration,
                () =>
                {
                    start = getter().eulerAngles;
                    change = new Vector3(ShortAngle(endValue.x - start.x), ShortAngle(endValue.y - start.y), ShortAngle(endValue.z - start.z));
                },
                t => setter(Quaternion.Euler(start + change * t)),
                () => setter(Quaternion.Euler(endValue))));
        }

        /// <summary>Tweens only the alpha; r, g, b stay those the getter gave at the start.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            Color start = new Color(0f, 0f, 0f, 0f);
            return Add(new Tweener(duration,
                () => start = getter(),
                t => setter(new Color(start.r, start.g, start.b, start.a + (endValue - start.a) * t)),
                () => setter(new Color(start.r, start.g, start.b, endValue))));
        }

        private static float ShortAngle(float diff)
        {
            if (diff > 180f) diff -= 360f;
            else if (diff < -180f) diff += 360f;
            return diff;
        }

        private static Tweener Add(Tweener tween)
        {
            // 宿主对象被销毁（如重新加载场景）时重建，旧的动画一并丢弃
            if (!holder)
            {
                foreach (Tweener old in tweens) old.active = false;
                tweens.Clear();
                holder = new GameObject("[DOTween]");
                holder.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Advances every tween by dt. Tweens made during this call (e.g. in OnComplete) start next frame.
        /// A failing tween is dropped and the first exception is rethrown after the others have advanced.</summary>
        internal static void Update(float dt)
        {
            ExceptionDispatchInfo error = null;
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.active) continue;
                try
                {
                    if (tween.Step(dt)) Remove(tween);
                    else continue;
                    if (tween.onComplete != null) tween.onComplete();
                }
                catch (Exception e)
                {
                    Remove(tween);
                    if (error == null) error = ExceptionDispatchInfo.Capture(e);
                }
            }
            if (error != null) error.Throw();
        }

        private static void Remove(Tweener tween)
        {
            tween.active = false;
            tweens.Remove(tween);
        }
    }

    public class Tweener
    {
        internal bool active = true;
        internal TweenCallback onComplete;
        private readonly float duration;
        private readonly Action startup;
        private readonly Action<float> apply;
        private readonly Action applyEnd;
        private bool started;
        private float elapsed;

        internal Tweener(float duration, Action startup, Action<float> apply, Action applyEnd)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            this.applyEnd = applyEnd;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Returns true when the end value has been set (the tween is complete).</summary>
        internal bool Step(float dt)
        {
            if (!started)
            {
                started = true;
                startup();
            }
            elapsed += dt;
            if (elapsed >= duration)
            {
                applyEnd();
                return true;
            }
            float t = elapsed / duration;
            apply(t * (2f - t)); // OutQuad
            return false;
        }
    }

    /// <summary>Lives on the hidden "[DOTween]" object; the engine calls its Update every frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
