/*
 * Row of the endless mode table, with scene names, a road length multiple, start groups, and a
 * starting and a capped run speed. RandomData picks one loaded row by walking the keys of the
 * shared dataMap until it reaches a random position.
 */
using System.Collections.Generic;

/// <summary>
/// 无尽模式ui里的无尽数据表
/// </summary>
public class EndlessModeData : ConfigDataT<EndlessModeData>
{
    private const string CONFIG_PATH = "Data/XML/EndlessModeData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    /// <summary>
    /// 天空盒名字
    /// </summary>
    public string skyBox { get; set; }
    /// <summary>
    /// 背景名字
    /// </summary>
    public string backGround { get; set; }
    /// <summary>
    /// 无尽路段是总路段的倍数
    /// </summary>
    public int roadSection { get; set; }

    /// <summary>
    /// 扫过几次
    /// </summary>
    public int count { get; set; }

    /// <summary>
    /// 开始组
    /// </summary>
    public List<string> startGroup { get; set; }

    /// <summary>
    /// 初始运行速度
    /// </summary>
    public float runRate { get; set; }
    /// <summary>
    /// 最大速度，封顶值
    /// </summary>
    public float runRateMax { get; set; }

    /// <summary>
    /// 随机获取一条无尽模式数据项
    /// </summary>
    /// <returns></returns>
    public static EndlessModeData RandomData()
    {
        var sumCount = ConfigDataT<EndlessModeData>.dataMap.Keys.Count;
        var randomIndex = RandomHelper.GetRandom(sumCount);
        EndlessModeData retEndlessModeData = null;
        // Walks the keys in enumeration order; with keys 10, 20, 30 and randomIndex 1, the loop
        // stops on the second key and returns row 20.
        var index = 0;
        foreach (var id in ConfigDataT<EndlessModeData>.dataMap.Keys)
        {
            retEndlessModeData = ConfigDataT<EndlessModeData>.dataMap[id];
            if (index == randomIndex) break;
            ++index;
        }
        // An index past the last key returns the last row visited; an empty table returns null.
        return retEndlessModeData;
    }
}
