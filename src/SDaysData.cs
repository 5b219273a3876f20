/*
 * Row type for the Data/XML/7DaysData config: an id, a reward dictionary of int pairs and a tip
 * string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using LitJson;

public class SDaysData : ConfigDataT<SDaysData>
{
    private const string CONFIG_PATH = "Data/XML/7DaysData";
    public static readonly string fileName = CONFIG_PATH;

    //编号
    public int id { get; set; }
    //奖励内容
    public Dictionary<int, int> reward { get; set; }
    //提示
    public string tips { get; set; }
}
