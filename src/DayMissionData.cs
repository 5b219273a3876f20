/*
 * Row of the daily mission table: an id, an icon, text, a reward map from item id to amount, a
 * completion count and a UI jump target. GrowMissionData declares the same columns for its own
 * table.
 */
using System.Collections.Generic;

/// <summary>
/// 日常任务配置表
/// </summary>
public class DayMissionData : ConfigDataT<DayMissionData>
{
    private const string CONFIG_PATH = "Data/XML/MissionDayData";
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// 任务id
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 任务图标
    /// </summary>
    public string missionIcon { get; set; }
    /// <summary>
    /// 任务内容
    /// </summary>
    public string missionContent { get; set; }
    /// <summary>
    /// 任务奖励（道具ID，数量）
    /// </summary>
    public Dictionary<int, int> reward { get; set; }
    /// <summary>
    /// 任务参数（完成任务的计数）
    /// </summary>
    public int parameter { get; set; }
    /// <summary>
    /// 任务跳转ui
    /// </summary>
    public int jumpUI { get; set; }
}
