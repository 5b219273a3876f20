/*
 * Same row layout as FifthActivityData (id, item-to-amount reward map, tip, Time, ActivityTimeID),
 * but bound to the first activity's table location.
 */
using System.Collections.Generic;

public class FirstActivityData : ConfigDataT<FirstActivityData>
{
    private const string CONFIG_PATH = "Data/XML/FirstActivityData";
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
