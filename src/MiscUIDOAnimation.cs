/*
 * Gives a button a press effect: it snaps the object to 0.7 scale, then tweens it back to full
 * size over 0.1 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class MiscUIDOAnimation
{
    private static string BtnId;


    #region 按钮下压动画
    public static void BtnDownAnimation(GameObject go)
    {
        BtnId = "1001";
        go.transform.localScale = new Vector3(0.7f, 0.7f);
        go.transform.DOScale(Vector3.one, 0.1f).SetId(BtnId).OnComplete(HideTween);
    }
    private static void HideTween()
    {
        // Kills every tween that shares this id and completes each one first.
        DOTween.Kill(BtnId, true);
    }

    #endregion

}
