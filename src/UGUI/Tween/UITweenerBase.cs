/*
 * Base of the UI tweens: a factor goes from 0 to 1 over duration (forward) or back (reverse),
 * shaped by method, and the subclass applies it in OnUpdate. Tweens run in unscaled time unless
 * ignoreTimeScale is cleared, so they keep moving while the game is stopped. When a play ends the
 * tween disables itself and calls its finish callbacks, and the message callWhenFinished on
 * eventReceiver (set by a view).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UGUI
{
    public abstract class UITweenerBase : MonoBehaviour
    {
        public enum Method
        {
            Linear,
            BackIn,
        }

        public float duration = 1f;
        /// <summary>
        /// Group of the tween on its object; -1 marks a page's or element's own show tween.
        /// </summary>
        public int tweenGroup = 0;
        public bool ignoreTimeScale = true;
        /// <summary>
        /// The factor is shaped by method alone (these tweens carry no extra curve).
        /// </summary>
        public bool withoutCurve = false;
        public Method method = Method.Linear;
        public GameObject eventReceiver;
        public string callWhenFinished;

        private float mFactor = 0f;
        private float mDirection = 1f;
        private List<Action<UITweenerBase>> mOnFinished = new List<Action<UITweenerBase>>();

        protected abstract void OnUpdate(float factor, bool isFinished);

        public static T Begin<T>(GameObject go, float duration) where T : UITweenerBase
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = go.AddComponent<T>();
            }
            comp.duration = duration;
            comp.mFactor = 0f;
            comp.mDirection = 1f;
            comp.enabled = true;
            return comp;
        }

        public void PlayForward()
        {
            Play(1f);
        }

        public void PlayReverse()
        {
            Play(-1f);
        }

        /// <summary>
        /// Puts the tween back where its current direction starts.
        /// </summary>
        public void ResetToBeginning()
        {
            mFactor = mDirection > 0 ? 0f : 1f;
            Sample(mFactor, false);
        }

        public void AddOnFinished(Action<UITweenerBase> callback)
        {
            if (!mOnFinished.Contains(callback))
            {
                mOnFinished.Add(callback);
            }
        }

        public void Sample(float factor, bool isFinished)
        {
            float value = Mathf.Clamp01(factor);
            if (method == Method.BackIn)
            {
                const float s = 1.70158f;
                value = value * value * ((s + 1f) * value - s);
            }
            OnUpdate(value, isFinished);
        }

        void Play(float direction)
        {
            mDirection = direction;
            enabled = true;
        }

        void Update()
        {
            float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            mFactor += duration > 0f ? mDirection * delta / duration : mDirection;

            bool finished = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
            if (!finished)
            {
                Sample(mFactor, false);
                return;
            }

            mFactor = mDirection > 0 ? 1f : 0f;
            Sample(mFactor, true);
            enabled = false;

            foreach (Action<UITweenerBase> callback in mOnFinished.ToArray())
            {
                callback(this);
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
