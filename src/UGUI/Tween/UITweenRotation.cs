/*
 * Tweens the local rotation by Euler angles from "from" to "to" (more than a turn spins on).
 */
using UnityEngine;

namespace UGUI
{
    public class UITweenRotation : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
        }
    }
}
