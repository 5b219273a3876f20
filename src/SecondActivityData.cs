/*
 * Row type for the Data/XML/SecondActivityData config: an id and a reward dictionary of int pairs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using LitJson;

//二级活动数据
public class SecondActivityData : ConfigDataT<SecondActivityData>
{
    private const string CONFIG_PATH = "Data/XML/SecondActivityData";
    public static readonly string fileName = CONFIG_PATH;

    //编号
    public int id { get; set; }

    //奖励内容
    public Dictionary<int, int> Reward { get; set; }
}
