using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 状态按钮
/// </summary>
public class UIButtonToggleDot : UIButton
{
    /// <summary>
    /// 开启状态图片名字
    /// </summary>
    private const string ImgOnName = "On";
    /// <summary>
    /// 关闭状态图片名字
    /// </summary>
    private const string ImgOffName = "Off";
    /// <summary>
    /// 开启状态图
    /// </summary>
    private Transform ImgOnTf;
    /// <summary>
    /// 关闭状态图
    /// </summary>
    private Transform ImgOffTf;
    /// <summary>
    /// 是否开启的标识
    /// </summary>
    private bool onEnableFlag = false;

    public bool OnEnableFlag
    {
        get { return onEnableFlag; }
        set { onEnableFlag = value; }
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        // Find开启状态图
        ImgOnTf = base.transform.Find(ImgOnName);
        // Find关闭状态图
        ImgOffTf = base.transform.Find(ImgOffName);

        // 若上面俩有一个不存在，报错
        if (ImgOnTf == null || ImgOffTf == null)
        {
            Debug.LogError("UIButtonToggleDot Havn't ImgOn And ImgOff Name");
        }
    }

    protected override bool OnInit()
    {
        return base.OnInit();
    }

    /// <summary>
    /// 刷新按钮状态（开启 / 关闭）
    /// </summary>
    /// <param name="flag"> 是否开启状态 </param>
    public bool RefreshToggle(bool flag)
    {
        onEnableFlag = flag;
        if (this.ImgOnTf != null && this.ImgOffTf != null)
        {
            this.ImgOnTf.gameObject.SetActive(flag);
            this.ImgOffTf.gameObject.SetActive(!flag);
        }
        return onEnableFlag;
    }

    /// <summary>
    /// 状态按钮点击响应
    /// </summary>
    /// <returns> 是否开启状态 </returns>
    public bool ToggleClick()
    {
        return this.RefreshToggle(!this.onEnableFlag);
    }
}
