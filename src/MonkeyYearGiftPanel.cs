/*
 * Whenever this gift panel hides, ReBornPanel is shown in its place.
 */
using UnityEngine;

/// <summary>
/// 猴年礼包界面.
/// </summary>
public class MonkeyYearGiftPanel : UIBoxBase
{
    protected override void OnHide()
    {
        base.OnHide();
        ShowPanel<ReBornPanel>();
    }
}
