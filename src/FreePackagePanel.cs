/*
 * Runs the base creation, then looks up its background, confirm button, title, info images, ID
 * text and effect transforms by hierarchy path in OnCreate, keeping them only as locals. Update
 * and OnShow have empty bodies.
 */
using UnityEngine;
using DG.Tweening;

public class FreePackagePanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();

        UIImage bg = GetElement<UIImage>("BG/BG2");
        UIButton sureBtn = GetElement<UIButton>("SureBtn");
        UIImage bGTitle = GetElement<UIImage>("BGTitle");
        UIImage infoDetail = GetElement<UIImage>("InfoDetail");
        UIImage infoDetailSmall = GetElement<UIImage>("InfoDetail_small");
        UIImage adInfo = GetElement<UIImage>("AdInfo");
        UIText ID = GetElement<UIText>("ID");

        //特效
        Transform bgEffect = this.transform.Find("BG/Effect");
        Transform bg2Effect = this.transform.Find("BG/Effect2");
        Transform bg3Effect = this.transform.Find("BG/Effect3");
        Transform effectBg = this.transform.Find("BG/EffectBg");
        Transform sureBtnEffect = this.transform.Find("SureBtn/Effect");
    }

    private void Update()
    {
    }

    protected override void OnShow()
    {
    }
}
