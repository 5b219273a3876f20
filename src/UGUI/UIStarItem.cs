/*
 * Star image that starts hidden and, when its show animation plays, becomes active and restarts
 * from the beginning every tweener component it collected at creation.
 */
namespace UGUI
{
    
    public class UIStarItem : UIImage
    {
        private UITweenerBase[] tweeners;
        
        protected override void OnCreate()
        {
            tweeners = GetComponents<UITweenerBase>();
            this.gameObject.SetActive(false);
        }
        
        public override void PlayShowAnimation()
        {
            gameObject.SetActive(true);
            base.PlayShowAnimation();
            if (tweeners.Length > 0)
            {
                for (int i = 0; i < tweeners.Length; i++)
                {
                    // Resetting before playing makes each replay start from the tween's first
                    // frame.
                    tweeners[i].ResetToBeginning();
                    tweeners[i].PlayForward();
                }
            }
        }
    }
}
