/*
 * Tweens the alpha of the object's Graphic (Image, Text...) from "from" to "to".
 */
using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    public class UITweenAlpha : UITweenerBase
    {
        public float from = 1f;
        public float to = 1f;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                Color c = graphic.color;
                c.a = from + (to - from) * factor;
                graphic.color = c;
            }
        }
    }
}
