/*
 * Row type for the shop config at Data/XML/Shopdata, one property per column: display text,
 * category and visibility flags, the items and counts granted, the price item and amount, art and
 * text ids, and channel, first-purchase and ad group references.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using LitJson;

//商城数据
public class Shopdata : ConfigDataT<Shopdata>
{
    private const string CONFIG_PATH = "Data/XML/Shopdata";
    /// <summary>
    /// Exposes the private CONFIG_PATH constant to outside code.
    /// </summary>
    public static readonly string fileName = CONFIG_PATH;

    //编号
    public int id { get; set; }

    //名称
    public string name { get; set; }

    //描述
    public string dsc { get; set; }

    //分类
    public int type { get; set; }

    //连续溅射
    public bool spill { get; set; }

    //隐藏
    public bool hide { get; set; }

    //悬挂伤害
    public bool HangHarm { get; set; }

    //商品物品和数量
    public Dictionary<int, int> getItem { get; set; }

    //价格类型
    public int costItem { get; set; }

    //价格数值
    public float costValue { get; set; }

    //商品图片
    public int artId { get; set; }

    //礼包描述id
    public int giftTitleId { get; set; }

    //背景图片
    public int baseMapId { get; set; }

    //消耗提示
    public int costHintId { get; set; }

    //渠道商品ID
    public int channelID { get; set; }

    //渠道商品数据组
    public int channelInfo { get; set; }

    //首冲
    public int searchID { get; set; }

    //道具首次获得
    public int iconFirstID { get; set; }

    //广告组
    public int adInfo { get; set; }
}
