/*
 * Stops the game scene while the payment panel is shown and continues it when the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaymentPanel : UIBoxBase
{

    protected override void OnShow()
    {
        base.OnShow();
        GameSceneManager.Instance.GameStop();
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameSceneManager.Instance.GameContinue();
    }
}
