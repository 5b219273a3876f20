using UnityEngine;


/// <summary>
/// 提示框数据
/// </summary>
public class TipData
{
    public TipData(EnumDataDef.TipType _type = EnumDataDef.TipType.SelectOption, string _content = "", UIBoxBase _intentBox = null)
    {
        type = _type;
        Content = _content;
        intentBox = _intentBox;
    }
    /// <summary>
    /// 提示类型
    /// </summary>
    public EnumDataDef.TipType type { get; set; }

    /// <summary>
    /// 提示内容
    /// </summary>
    public string Content { get; set; }

    /// <summary>
    /// 返回界面
    /// </summary>
    public UIBoxBase intentBox { get; set; }
}
