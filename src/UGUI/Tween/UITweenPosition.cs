/*
 * Tweens the local position (for UI objects, their anchored position) from "from" to "to".
 */
using System;
using UnityEngine;

namespace UGUI
{
    public class UITweenPosition : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            transform.localPosition = from + (to - from) * factor;
        }

        /// <summary>
        /// Moves the object from "from" to pos over duration, then calls onFinished (may be null).
        /// </summary>
        public static UITweenPosition Begin(GameObject go, float duration, Vector3 pos, Vector3 from, Action<UITweenerBase> onFinished)
        {
            UITweenPosition comp = UITweenerBase.Begin<UITweenPosition>(go, duration);
            comp.from = from;
            comp.to = pos;
            if (onFinished != null)
            {
                comp.AddOnFinished(onFinished);
            }
            return comp;
        }
    }
}
