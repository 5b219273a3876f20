/*
 * Runs the base creation, then resolves named images, two buttons, a text and several effect
 * transforms by hierarchy path in OnCreate, holding them only as locals. The show, hide and
 * state-data overrides have empty bodies.
 */
using UnityEngine;
using DG.Tweening;

public class FirePackagePanel : UIBoxBase
{
    private float buyTime;//Buy Count Down Time
    private bool sureClick;

    protected override void OnCreate()
    {
        base.OnCreate();

        // Each path must exist under the panel, because GetElement and Find resolve children by
        // these names.
        UIImage bg = GetElement<UIImage>("BG/BG2");
        UIButton sureBtn = GetElement<UIButton>("SureBtn");
        UIButton cancelBtn = GetElement<UIButton>("CancelBtn");
        UIImage bGTitle = GetElement<UIImage>("BGTitle");
        UIImage payInfo = GetElement<UIImage>("PayInfo");
        UIImage adInfo = GetElement<UIImage>("AdInfo");
        UIImage sureImg = GetElement<UIImage>("SureBtn/Img");
        UIImage infoDetail = GetElement<UIImage>("InfoDetail");
        UIImage infoDetailSmall = GetElement<UIImage>("InfoDetail_small");
        UIText ID = GetElement<UIText>("ID");

        //特效
        Transform bgEffect = this.transform.Find("BG/Effect");
        Transform bg2Effect = this.transform.Find("BG/Effect2");
        Transform bg3Effect = this.transform.Find("BG/Effect3");
        Transform sureBtnEffect = this.transform.Find("SureBtn/Effect");
        Transform effectBg = this.transform.Find("BG/EffectBg");
        UIImage BtnSpace = GetElement<UIImage>("SureBtn/BtnSpace");
    }

    protected override void OnShow()
    {
    }

    protected override void OnHide()
    {
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
    }
}
