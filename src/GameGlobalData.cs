/*
 * Holds one shared set of tuning values instead of keyed rows: it derives from SingletonNoMono
 * rather than ConfigDataT and has no id or table location. The fields cover fly sprint and wing
 * settings, prop ranges, cooldowns and durations, the role screen edge, the energy start, recovery
 * and per-run values, the free revive count, revive UI timings, and the gift and endless unlock
 * settings. No units are given, and some timing fields are int while others are float, so each
 * must be read with its own type. All properties are settable, so any code holding the instance
 * changes the value for every other reader.
 */
using System.Collections.Generic;

/// <summary>
/// 用于自有数值单元的基础部件
/// </summary>
public class GameGlobalData : SingletonNoMono<GameGlobalData>
{
    /// <summary>
    /// 增持高度
    /// </summary>
    public float flySprintHeight { get; set; }
    /// <summary>
    /// 增持速度
    /// </summary>
    public float flySprintSpeed { get; set; }
    /// <summary>
    /// 增持最高持续时间
    /// </summary>
    public float flyHighestTime { get; set; }
    /// <summary>
    /// 增持范围
    /// </summary>
    public float flyWingRange { get; set; }
    /// <summary>
    /// 屏幕边界
    /// </summary>
    public int roleScreenEdge { get; set; }
    /// <summary>
    /// 魔法棒范围
    /// </summary>
    public float magicwandPropScoperadius { get; set; }
    /// <summary>
    /// 变形范围
    /// </summary>
    public float transformPropScoperadius { get; set; }
    /// <summary>
    /// 增持消失时间
    /// </summary>
    public int flyPropVanishTime { get; set; }
    /// <summary>
    /// 磁铁消耗
    /// </summary>
    public Dictionary<int,int> magnetPropConsume { get; set; }
    /// <summary>
    /// 角色界面变化时间2个时间
    /// </summary>
    public float roleSelectChangeTimeUI { get; set; }
    /// <summary>
    /// 新手保护期
    /// </summary>
    public int roleInvincibleTime { get; set; }
    /// <summary>
    /// 复活UI倒计时界面
    /// </summary>
    public float resurgenceUiCloseTime { get; set; }
    /// <summary>
    /// 魔法棒道具效果时间
    /// </summary>
    public float magicwandPropSpeedTime { get; set; }
    /// <summary>
    /// 护盾cd
    /// </summary>
    public float shieldPropCd { get; set; }
    /// <summary>
    /// 磁铁cd
    /// </summary>
    public float magnetPropCd { get; set; }
    /// <summary>
    /// 复活界面关闭等待的时间
    /// </summary>
    public float resurgenceUiClose { get; set; }
    /// <summary>
    /// 体力恢复时间
    /// </summary>
    public int energyRecoverTime { get; set; }
    /// <summary>
    /// 玩家体力初始值
    /// </summary>
    public int energyStartValue { get ; set; }
    /// <summary>
    /// 体力恢复量
    /// </summary>
    public int energyRecoverValue { get; set; }
    /// <summary>
    /// 每局体力消耗
    /// </summary>
    public int energyPassConsume { get; set; }
    /// <summary>
    /// 无限体力恢复量
    /// </summary>
    public int unEnergyRecoverValue { get; set; }
    /// <summary>
    /// 初始化免费复活次数
    /// </summary>
    public int initialFreeResurgenceTime { get; set; }
    /// <summary>
    /// 多倍礼包持续时间
    /// </summary>
    public float multipleGiftVanishTime { get; set; }
    /// <summary>
    /// 开启无尽模式解锁
    /// </summary>
    public int endlessModelUnlock
    {
        get;
        set;
    }
  
}
