/*
 * Plays the tweens on its object: every one of them from its start, forward or in reverse.
 */
using UnityEngine;

namespace UGUI
{
    public class PlayTween : MonoBehaviour
    {
        public void Play(bool forward)
        {
            foreach (UITweenerBase tween in GetComponents<UITweenerBase>())
            {
                if (forward)
                    tween.PlayForward();
                else
                    tween.PlayReverse();
                tween.ResetToBeginning();
            }
        }
    }
}
