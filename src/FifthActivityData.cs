/*
 * Activity row with an id, a reward map from item id to amount, a tip text, an int Time and an
 * ActivityTimeID, read from its own table location.
 */
using System.Collections.Generic;

public class FifthActivityData : ConfigDataT<FifthActivityData>
{
    private const string CONFIG_PATH = "Data/XML/FifthActivityData";
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// 任务id
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 任务奖励（道具ID，数量）
    /// </summary>
    public Dictionary<int, int> Reward { get; set; }
    public string Tip { get; set; }
    public int Time { get; set; }
    public int ActivityTimeID
    {
        get;
        set;
    }
}
