/*
 * Tweens the local scale from "from" to "to".
 */
using UnityEngine;

namespace UGUI
{
    public class UITweenScale : UITweenerBase
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            transform.localScale = from + (to - from) * factor;
        }
    }
}
